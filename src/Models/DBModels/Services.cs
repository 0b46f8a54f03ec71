/*
 * Describes one service entry as plain settable properties with no behaviour.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace FightDiabetes.Models.DBModels
{
    public class Services
    {
        public int Id { get; set; }
        public string BaseImageUrl { get; set; }
        public string Header { get; set; }
        public string ClippedText { get; set; }
        public string FullContentText { get; set; }
        /// <summary>
        /// The list is null until assigned, so callers must set it before adding items.
        /// </summary>
        public List<string> OtherImagesUrl { get; set; }
        public DateTime CreatedOn { get; set; }
        public string SeoUriPart { get;  set; }
    }
}
