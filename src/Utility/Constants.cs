using System.Web;

namespace FightDiabetes.Utility
{
    public class Constants
    {
        // Databases
        public const string dbFightDiabetes = "FightDiabetes";
        /// <summary>
        /// GET - Get Home Page Info
        /// </summary>
        public const string SpGetHomePageInfo = "[dbo].[get_home_page_info]";
        /// <summary>
        /// GET - Get Chambers Page Info
        /// </summary>
        public const string SpGetChambersInfo = "[dbo].[get_chambers_info]";
        /// <summary>
        /// GET - Get Services Page Info
        /// </summary>
        public const string SpGetServicesInfo = "[dbo].[get_services_info]";
        /// <summary>
        /// GET - Get Blogs Page Info
        /// </summary>
        public const string SpGetBlogsInfo = "[dbo].[get_blogs_info]";
    }
}
