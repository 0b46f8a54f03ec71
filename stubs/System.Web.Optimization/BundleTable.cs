// Stand-in for System.Web.Optimization (package Microsoft.AspNet.Web.Optimization, not served
// here): only the members that Global.asax.cs uses. The API serves no bundles, so it holds none.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class BundleCollection : List<object>
    {
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }
}
