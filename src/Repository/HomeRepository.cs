/*
 * Loads the site's public page data from SQL Server stored procedures and maps each returned
 * result set into a HomePageInfo. Every method opens its own connection, fills a DataSet through a
 * SqlDataAdapter, and converts rows with the GetValue and GetList helpers. GetHomePageInfo
 * combines its own procedure's result sets with separate chamber, service and blog queries, while
 * GetServicesInfo and GetBlogsInfo, when asked for chamber details, call back into GetChambersInfo
 * and GetHomePageInfo. GetHomePageInfo passes false to them, which keeps that mutual calling to
 * one level.
 */
using FightDiabetes.Models.DBModels;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FightDiabetes.Utility;
using FightDiabetes.Models.Home;

namespace FightDiabetes.Repository
{
    /// <summary>
    /// Holds no state; each call builds a fresh HomePageInfo over its own connection, so results
    /// from different calls share no objects.
    /// </summary>
    public class HomeRepository
    {
        /// <summary>
        /// Builds the full home page model: user profile, hospitals and gallery groups from the
        /// home-page procedure, then chambers, services and blogs from three further procedure
        /// calls. Members whose result set is missing or empty stay null. Nothing here catches
        /// exceptions, so any SQL or configuration error reaches the caller.
        /// </summary>
        public HomePageInfo GetHomePageInfo()
        {
            var homeData = new HomePageInfo();
            // The connection string is looked up on every call; if the entry is missing from
            // configuration, the indexer returns null and reading ConnectionString throws a
            // NullReferenceException.
            using (var conn = new SqlConnection(ConfigurationManager.ConnectionStrings[Constants.dbFightDiabetes].ConnectionString))
            {                
                using (var ds = new DataSet())
                {
                    using (var cmd = new SqlCommand(Constants.SpGetHomePageInfo, conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (var da = new SqlDataAdapter(cmd))
                        {
                            // Fill opens the closed connection itself and closes it again when
                            // done, which is why no Open call appears; each result set of the
                            // procedure becomes one table in ds, in the order the procedure
                            // returns them.
                            da.Fill(ds);
                            if (ds != null && ds.Tables.Count > 0)
                            {
                                // Declared outside the loop so the timings read from table 3 are
                                // still there when table 4 builds the chambers; it starts empty so
                                // a chamber still gets an empty list when no timing rows come
                                // back.
                                List<ChamberTime> chamberTime = new List<ChamberTime>();
                                for (int i=0; i < ds.Tables.Count;i++)
                                {
                                    // Result sets are identified only by position: 0 user, 1
                                    // hospitals, 2 gallery, 3 chamber timings, 4 chambers. If the
                                    // procedure's SELECTs were reordered, each case would look for
                                    // columns the table does not have.
                                    switch (i)
                                    {
                                        case 0:
                                            var userInfo = ds.Tables[i];
                                            if (userInfo != null && userInfo.Rows.Count > 0)
                                            {
                                                // Only Rows[0] is read, so any further rows in the
                                                // user table are ignored. A column name absent from
                                                // the result set makes the DataRow indexer throw an
                                                // ArgumentException, as it does in every mapping
                                                // below.
                                                homeData.userInfo = new UserInfo
                                                {
                                                    Id = userInfo.Rows[0]["id"].GetValue<int>(),
                                                    Name = userInfo.Rows[0]["name"].GetValue<string>(),
                                                    Degrees = userInfo.Rows[0]["degrees"]?.GetList(),
                                                    PhNo = userInfo.Rows[0]["phNo"].GetValue<string>(),
                                                    WhatsapPhNo = userInfo.Rows[0]["whatsapPhNo"].GetValue<string>(),
                                                    Email = userInfo.Rows[0]["email"].GetValue<string>(),
                                                    AboutMeDesc = userInfo.Rows[0]["aboutMedesc"]?.GetList(),
                                                    WorkEmail = userInfo.Rows[0]["workEmail"].GetValue<string>(),
                                                    ImagesUrl = userInfo.Rows[0]["ImagesUrl"]?.GetList(),
                                                    Popup = userInfo.Rows[0]["popup"].GetValue<string>(),
                                                    OtherImagesUrl = userInfo.Rows[0]["otherImagesUrl"]?.GetList(),
                                                    Disclaimer = userInfo.Rows[0]["disclaimer"]?.GetValue<string>(),
                                                    Scrolltime = userInfo.Rows[0]["scrolltime"].GetValue<int>()
                                                };
                                            }
                                            break;
                                        case 1:
                                            var hospitalData = ds.Tables[i];
                                            if (hospitalData != null && hospitalData.Rows.Count > 0)
                                            {
                                                // Every hospital row is mapped, inactive ones
                                                // included; the active column is copied into Active
                                                // rather than used as a filter.
                                                homeData.hospitalInfo = (from DataRow row in hospitalData.Rows
                                                                         select new HospitalInfo
                                                                         {
                                                                             Id = row["id"].GetValue<int>(),
                                                                             OrgName = row["orgName"].GetValue<string>(),
                                                                             AddressOfHospital = row["addressOfHospital"].GetValue<string>(),
                                                                             Location = row["location"].GetValue<string>(),
                                                                             Coordinates = row["coordinates"].GetValue<string>(),
                                                                             UserInfoId = row["userInfoId"].GetValue<int>(),
                                                                             Active = row["active"].GetValue<bool>()
                                                                         }).ToList();
                                            }
                                            break;
                                        case 2:
                                            var galleryData = ds.Tables[i];
                                            if (galleryData != null && galleryData.Rows.Count > 0)
                                            {
                                                var galleryImages = (from DataRow row in galleryData.Rows
                                                                     select new GalleryImages
                                                                     {
                                                                         Id = row["id"].GetValue<int>(),
                                                                         Category = row["category"].GetValue<string>(),
                                                                         Caption = row["caption"].GetValue<string>(),
                                                                         ImageUrlHighRes = row["imageUrlHighRes"].GetValue<string>(),
                                                                         ImageUrlLowRes = row["imageUrlLowRes"].GetValue<string>(),
                                                                         Source = row["source"].GetValue<string>()
                                                                     }).ToList();
                                                // GroupBy keeps groups in the order each category
                                                // first appears and keeps row order inside each
                                                // group: rows in categories A, B, A give group A
                                                // holding the first and third images, followed by
                                                // group B holding the second. A null category forms
                                                // its own group.
                                                homeData.galleryGroupedDetails = galleryImages.GroupBy(g => g.Category, (key, group) => new GalleryImagesCategory
                                                {
                                                    category = key,
                                                    galleryImages = group.ToList()
                                                }).ToList();
                                            }
                                            break;
                                        case 3:
                                            var chambersTiming = ds.Tables[i];
                                            if (chambersTiming != null && chambersTiming.Rows.Count > 0)
                                            {
                                                // These timings are kept only in the local list and
                                                // reach the model through the chambers built from
                                                // table 4.
                                                chamberTime = (from DataRow row in chambersTiming.Rows
                                                                 select new ChamberTime
                                                                 {
                                                                     Id = row["id"].GetValue<int>(),
                                                                     ChamberInfoId = row["chamberInfoId"].GetValue<int>(),
                                                                     DaysOfChamber = row["daysOfChamber"].GetValue<string>(),
                                                                     TimingsOfChamber = row["timingsOfChamber"].GetValue<string>()
                                                                 }).ToList();
                                            }
                                            break;
                                        case 4:
                                            var chambersInfo = ds.Tables[i];                                            
                                            if (chambersInfo != null && chambersInfo.Rows.Count > 0)
                                            {
                                                // Each chamber gets the timings whose ChamberInfoId
                                                // equals its id: timing rows for chambers 1, 1 and 2
                                                // give chamber 1 two entries and chamber 2 one. The
                                                // filter rescans the whole timing list once per
                                                // chamber, and Active is set to true for every
                                                // chamber whatever the row holds.
                                                homeData.chamberDetails = (from DataRow row in chambersInfo.Rows
                                                                           select new ChamberDetails
                                                                           {
                                                                               Id = row["id"].GetValue<int>(),
                                                                               NameOfChamber = row["nameOfChamber"].GetValue<string>(),
                                                                               Address = row["address"].GetValue<string>(),
                                                                               LocationOfChamber = row["locationOfChamber"].GetValue<string>(),
                                                                               Coordinates = row["coordinates"].GetValue<string>(),
                                                                               chamberTimes = chamberTime.Where(w => w.ChamberInfoId.Equals(row["id"].GetValue<int>()))?.ToList(),
                                                                               Active = true
                                                                           }).ToList();
                                            }
                                            break;
                                        // Result sets beyond the fifth are ignored.
                                        default:
                                            break;
                                    }                                    
                                }
                            }
                        }
                    }
                }
            }

            // Replaces the chamber list built from table 4 with the one from the separate chambers
            // procedure, so the caller sees that procedure's result; when it returns no chamber
            // rows, chamberDetails becomes null here even if table 4 had rows.
            homeData.chamberDetails = GetChambersInfo()?.chamberDetails;
            // includeChamberDetails must stay false here: with true, GetServicesInfo would call
            // GetHomePageInfo, which would call GetServicesInfo again without end.
            homeData.serviceDetails = GetServicesInfo(includeChamberDetails: false)?.serviceDetails;
            // Passing true here would likewise make GetBlogsInfo and GetHomePageInfo call each
            // other without end.
            homeData.blogDetails = GetBlogsInfo(includeChamberDetails: false)?.blogDetails;

            return homeData;
        }

        /// <summary>
        /// Runs the chambers procedure and joins its two result sets, timings first and chambers
        /// second, into ChamberDetails objects; userInfo, hospitals, gallery, services and blogs
        /// stay null. GetHomePageInfo, GetServicesInfo and GetBlogsInfo all use it to fill their
        /// chamberDetails.
        /// </summary>
        public HomePageInfo GetChambersInfo()
        {
            var homeData = new HomePageInfo();
            using (var conn = new SqlConnection(ConfigurationManager.ConnectionStrings[Constants.dbFightDiabetes].ConnectionString))
            {
                using (var ds = new DataSet())
                {
                    using (var cmd = new SqlCommand(Constants.SpGetChambersInfo, conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (var da = new SqlDataAdapter(cmd))
                        {
                            da.Fill(ds);
                            if (ds != null && ds.Tables.Count > 0)
                            {
                                // Kept outside the loop so table 0's timings are still there when
                                // table 1 is read; if the timings table is empty, every chamber
                                // gets an empty chamberTimes list.
                                List<ChamberTime> chamberTime = new List<ChamberTime>();
                                for (int i = 0; i < ds.Tables.Count; i++)
                                {
                                    // Table 0 is treated as timings and table 1 as chambers by
                                    // position alone, so the procedure must return them in that
                                    // order.
                                    switch (i)
                                    {                                        
                                        case 0:
                                            var chambersTiming = ds.Tables[i];
                                            if (chambersTiming != null && chambersTiming.Rows.Count > 0)
                                            {
                                                chamberTime = (from DataRow row in chambersTiming.Rows
                                                               select new ChamberTime
                                                               {
                                                                   Id = row["id"].GetValue<int>(),
                                                                   ChamberInfoId = row["chamberInfoId"].GetValue<int>(),
                                                                   DaysOfChamber = row["daysOfChamber"].GetValue<string>(),
                                                                   TimingsOfChamber = row["timingsOfChamber"].GetValue<string>()
                                                               }).ToList();
                                            }
                                            break;
                                        case 1:
                                            var chambersInfo = ds.Tables[i];
                                            if (chambersInfo != null && chambersInfo.Rows.Count > 0)
                                            {
                                                // Uses the same per-chamber matching as
                                                // GetHomePageInfo: each chamber collects the timings
                                                // with a matching ChamberInfoId, and Active is
                                                // forced to true.
                                                homeData.chamberDetails = (from DataRow row in chambersInfo.Rows
                                                                           select new ChamberDetails
                                                                           {
                                                                               Id = row["id"].GetValue<int>(),
                                                                               NameOfChamber = row["nameOfChamber"].GetValue<string>(),
                                                                               Address = row["address"].GetValue<string>(),
                                                                               LocationOfChamber = row["locationOfChamber"].GetValue<string>(),
                                                                               Coordinates = row["coordinates"].GetValue<string>(),
                                                                               chamberTimes = chamberTime.Where(w => w.ChamberInfoId.Equals(row["id"].GetValue<int>()))?.ToList(),
                                                                               Active = true
                                                                           }).ToList();
                                            }
                                            break;
                                        // Any further result sets are ignored.
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return homeData;
        }

        /// <summary>
        /// Runs the services procedure and maps its rows into serviceDetails. With
        /// includeChamberDetails true it also calls GetChambersInfo and GetHomePageInfo, and the
        /// latter runs its own procedure plus the chambers, services and blogs procedures just to
        /// supply userInfo, so one call with true makes six stored-procedure round trips.
        /// </summary>
        public HomePageInfo GetServicesInfo(bool includeChamberDetails = false)
        {
            var homeData = new HomePageInfo();
            using (var conn = new SqlConnection(ConfigurationManager.ConnectionStrings[Constants.dbFightDiabetes].ConnectionString))
            {
                using (var ds = new DataSet())
                {
                    using (var cmd = new SqlCommand(Constants.SpGetServicesInfo, conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (var da = new SqlDataAdapter(cmd))
                        {
                            da.Fill(ds);
                            // Exactly one result set is required; if the procedure returns none or
                            // several, serviceDetails stays null.
                            if (ds != null && ds.Tables.Count == 1)
                            {
                                var serviceInfo = ds.Tables[0];
                                if (serviceInfo != null && serviceInfo.Rows.Count > 0)
                                {
                                    // SeoUriPart comes from the header by replacing each space
                                    // with a hyphen and lowercasing with the current culture, so
                                    // "Diet And Exercise" becomes "diet-and-exercise". Other
                                    // punctuation is kept, and headers that differ only in case
                                    // map to the same value; if GetValue returns null for the
                                    // header, the ?. leaves SeoUriPart null.
                                    homeData.serviceDetails = (from DataRow row in serviceInfo.Rows
                                                               select new Services
                                                               {
                                                                   Id = row["id"].GetValue<int>(),
                                                                   BaseImageUrl = row["baseImageUrl"].GetValue<string>(),
                                                                   Header = row["header"].GetValue<string>(),
                                                                   ClippedText = row["clippedText"].GetValue<string>(),
                                                                   FullContentText = row["fullContentText"].GetValue<string>(),
                                                                   OtherImagesUrl = row["otherImagesUrl"]?.GetList(),
                                                                   CreatedOn = row["createdOn"].GetValue<DateTime>(),
                                                                   SeoUriPart = row["header"].GetValue<string>()?.Replace(' ', '-').ToLower(),
                                                               }).ToList();
                                }
                            }
                        }
                    }
                }
            }
            // Chambers are fetched first; userInfo is then taken from a full GetHomePageInfo call,
            // and the rest of that result is discarded.
            if (includeChamberDetails)
            {
                homeData.chamberDetails = GetChambersInfo()?.chamberDetails;
                homeData.userInfo = GetHomePageInfo()?.userInfo;
            }
            return homeData;
        }

        /// <summary>
        /// Mirrors GetServicesInfo for the blogs procedure and adds externalLink. The same
        /// single-result-set rule, SeoUriPart derivation and optional chamber and user loading
        /// apply, with the same six-procedure cost when includeChamberDetails is true.
        /// </summary>
        public HomePageInfo GetBlogsInfo(bool includeChamberDetails = false)
        {
            var homeData = new HomePageInfo();
            using (var conn = new SqlConnection(ConfigurationManager.ConnectionStrings[Constants.dbFightDiabetes].ConnectionString))
            {
                using (var ds = new DataSet())
                {
                    using (var cmd = new SqlCommand(Constants.SpGetBlogsInfo, conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (var da = new SqlDataAdapter(cmd))
                        {
                            da.Fill(ds);
                            // Exactly one table must come back, otherwise blogDetails stays null.
                            if (ds != null && ds.Tables.Count == 1)
                            {
                                var blogsInfo = ds.Tables[0];
                                if (blogsInfo != null && blogsInfo.Rows.Count > 0)
                                {
                                    // SeoUriPart again comes from the header, so a blog titled "My
                                    // First Post" gets "my-first-post", and a blog and a service
                                    // with the same header get the same value.
                                    homeData.blogDetails = (from DataRow row in blogsInfo.Rows
                                                               select new Blogs
                                                               {
                                                                   Id = row["id"].GetValue<int>(),
                                                                   BaseImageUrl = row["baseImageUrl"].GetValue<string>(),
                                                                   Header = row["header"].GetValue<string>(),
                                                                   ClippedText = row["clippedText"].GetValue<string>(),
                                                                   FullContentText = row["fullContentText"].GetValue<string>(),
                                                                   OtherImagesUrl = row["otherImagesUrl"]?.GetList(),
                                                                   CreatedOn = row["createdOn"].GetValue<DateTime>(),
                                                                   SeoUriPart = row["header"].GetValue<string>()?.Replace(' ', '-').ToLower(),
                                                                   externalLink = row["externalLink"].GetValue<string>()
                                                               }).ToList();
                                }
                            }
                        }
                    }
                }
            }
            // Same extra loading as in GetServicesInfo; GetHomePageInfo calls this method with
            // false, which stops the recursion.
            if (includeChamberDetails)
            {
                homeData.chamberDetails = GetChambersInfo()?.chamberDetails;
                homeData.userInfo = GetHomePageInfo()?.userInfo;
            }
            return homeData;
        }

        /// <summary>
        /// Runs the same procedure constant as GetHomePageInfo, but maps the result only when
        /// exactly one table comes back, reading service columns into serviceDetails without
        /// setting SeoUriPart. When the procedure returns more than one table, every member of the
        /// returned model stays null.
        /// </summary>
        public HomePageInfo GetPatientsInfo()
        {
            var homeData = new HomePageInfo();
            using (var conn = new SqlConnection(ConfigurationManager.ConnectionStrings[Constants.dbFightDiabetes].ConnectionString))
            {
                using (var ds = new DataSet())
                {
                    using (var cmd = new SqlCommand(Constants.SpGetHomePageInfo, conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (var da = new SqlDataAdapter(cmd))
                        {
                            da.Fill(ds);
                            if (ds != null && ds.Tables.Count == 1)
                            {
                                var serviceInfo = ds.Tables[0];
                                if (serviceInfo != null && serviceInfo.Rows.Count > 0)
                                {
                                    homeData.serviceDetails = (from DataRow row in serviceInfo.Rows
                                                               select new Services
                                                               {
                                                                   Id = row["id"].GetValue<int>(),
                                                                   BaseImageUrl = row["baseImageUrl"].GetValue<string>(),
                                                                   Header = row["header"].GetValue<string>(),
                                                                   ClippedText = row["clippedText"].GetValue<string>(),
                                                                   FullContentText = row["fullContentText"].GetValue<string>(),
                                                                   OtherImagesUrl = row["otherImagesUrl"]?.GetList(),
                                                                   CreatedOn = row["createdOn"].GetValue<DateTime>()
                                                               }).ToList();
                                }
                            }
                        }
                    }
                }
            }
            // No chamber, user or blog data is attached here.
            return homeData;
        }
    }
}
