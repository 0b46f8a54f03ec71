/*
 * Holds one blog entry as filled by HomeRepository.GetBlogsInfo, where SeoUriPart is built from
 * Header as lowercase text with spaces turned into hyphens.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace FightDiabetes.Models.DBModels
{
    public class Blogs
    {
        public int Id { get; set; }
        public string BaseImageUrl { get; set; }
        public string Header { get; set; }
        public string ClippedText { get; set; }
        public string FullContentText { get; set; }
        public List<string> OtherImagesUrl { get; set; }
        public DateTime CreatedOn { get; set; }
        public string SeoUriPart { get; set; }
        public string externalLink { get; set; }
    }
}
