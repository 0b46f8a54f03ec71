/*
 * Serves four GET endpoints. Each one gets a HomePageInfo from a new HomeProvider, converts it to
 * a JSON object and returns it as JsonContent. A nested action filter runs after each action and
 * adds a public Cache-Control header to every non-null response. Exceptions are caught inside each
 * action and returned as a JSON string with status 200, so the filter always sees a response to
 * stamp.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Http.Filters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FightDiabetes.Models.Home;
using FightDiabetes.Helpers;
using FightDiabetes.Providers;

namespace FightDiabetes.Controllers
{
    ///<summary>
    /// HomeController
    /// </summary>
    public class HomeController : ApiController
    {

        /// <summary>
        /// CacheControlAttribute
        /// </summary>
        public class CacheControlAttribute : ActionFilterAttribute
        {
            /// <summary>
            /// MaxAge
            /// </summary>
            public int MaxAge { get; set; }

            /// <summary>
            /// The 24-hour default applies only when the attribute is used without MaxAge. All four
            /// actions below set 24 explicitly anyway.
            /// </summary>
            public CacheControlAttribute()
            {
                // Default value, can be changed when using the attribute.
                this.MaxAge = 24;
            }

            /// <summary>
            /// OnActionExecuted
            /// </summary>
            public override void OnActionExecuted(HttpActionExecutedContext context)
            {
                // Response stays null when an action throws without producing one, so the header
                // is skipped in that case.
                if (context.Response != null)
                {
                    // MaxAge is in hours, so 24 becomes max-age=86400 seconds. Public lets shared
                    // caches store the response too.
                    context.Response.Headers.CacheControl = new CacheControlHeaderValue()
                    {
                        Public = true,
                        MaxAge = TimeSpan.FromHours(this.MaxAge)
                    };
                }

                // Calling the base keeps any behaviour of ActionFilterAttribute after the header
                // is set.
                base.OnActionExecuted(context);
            }
        }





        /// <summary>
        /// GetBlogsInfo
        /// </summary>
        /// <returns></returns>
        [HttpGet, CacheControl(MaxAge = 24), ActionName(@"GetBlogsInfo")]
        public HttpResponseMessage GetBlogsInfo()
        {
            try
            {
                // A fresh provider is built per request, so no state carries over between calls.
                HomePageInfo res = new HomeProvider().GetBlogsInfo();
                // Serializing to a string and parsing it back turns res into a JObject. If res is
                // null, the text "null" makes JObject.Parse throw and control lands in the catch.
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(JObject.Parse(JsonConvert.SerializeObject(res))) };
            }
            catch (Exception ex)
            {
                // The message converts implicitly to a JToken, so the client gets a JSON string
                // with status 200. The filter still marks this response as publicly cacheable for
                // 24 hours, and clients must read the body to tell it apart from success.
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(string.Format("Exception: {0}", ex.Message)) };
            }
        }

        /// <summary>
        /// GetChambersInfo
        /// </summary>
        /// <returns></returns>
        [HttpGet, CacheControl(MaxAge = 24), ActionName(@"GetChambersInfo")]
        public HttpResponseMessage GetChambersInfo()
        {
            try
            {
                // Same pattern as GetBlogsInfo, with only the provider method changed.
                HomePageInfo res = new HomeProvider().GetChambersInfo();
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(JObject.Parse(JsonConvert.SerializeObject(res))) };
            }
            catch (Exception ex)
            {
                // Errors here follow the same 200-with-message path as above.
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(string.Format("Exception: {0}", ex.Message)) };
            }

            
        }

        /// <summary>
        /// GetServicesInfo
        /// </summary>
        /// <returns></returns>
        [HttpGet, CacheControl(MaxAge = 24), ActionName(@"GetServicesInfo")]
        public HttpResponseMessage GetServicesInfo()
        {
            try
            {
                // Same pattern, here for services data.
                HomePageInfo res = new HomeProvider().GetServicesInfo();
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(JObject.Parse(JsonConvert.SerializeObject(res))) };
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(string.Format("Exception: {0}", ex.Message)) };
            }
        }

        /// <summary>
        /// GetHomePageInfo
        /// </summary>
        /// <returns></returns>
        [HttpGet, CacheControl(MaxAge = 24), ActionName(@"GetHomePageInfo")]
        public HttpResponseMessage GetHomePageInfo()
        {
            try
            {
                // Same pattern, here for the home page data.
                HomePageInfo res = new HomeProvider().GetHomePageInfo();
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(JObject.Parse(JsonConvert.SerializeObject(res))) };
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new JsonContent(string.Format("Exception: {0}", ex.Message)) };
            }
        }

      
    }
}
