/*
 * Runs once at application start. It first registers bundles, which adds none, then hands
 * WebApiConfig.Register to GlobalConfiguration.Configure to set up routing.
 */
using System.Web;
using System.Web.Http;
using System.Web.Optimization;

namespace FightDiabetes
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            WebApiApplication.RegisterBundles(BundleTable.Bundles);
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }

        public static void RegisterBundles(BundleCollection bundles)
        {
          
        }
    }
}
