/*
 * Sets up Web API routing. Attribute routes are mapped first. A convention route then maps, for
 * example, api/Home/GetBlogsInfo to HomeController.GetBlogsInfo, with id optional.
 */
using System.Web.Http;

namespace FightDiabetes
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { action = RouteParameter.Optional, id = RouteParameter.Optional }
            );
        }
    }
}
