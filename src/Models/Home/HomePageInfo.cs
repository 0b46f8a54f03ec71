/*
 * Aggregates what the public pages show into one model that HomeRepository fills; each repository
 * method sets only the members it queries and leaves the others null. ChamberDetails adds a
 * chamber's timings to its ChamberInfo fields, and GalleryImagesCategory holds the images that
 * share one category.
 */
using FightDiabetes.Models.DBModels;
using System.Collections.Generic;

namespace FightDiabetes.Models.Home
{
    public class HomePageInfo
    {
        public UserInfo userInfo { get; set; }
        public List<HospitalInfo> hospitalInfo { get; set; }
        public List<GalleryImagesCategory> galleryGroupedDetails { get; set; }
        public List<ChamberDetails> chamberDetails { get; set; }
        public List<Services> serviceDetails { get; set; }
        public List<Blogs> blogDetails { get; set; }
    }

    public class ChamberDetails : ChamberInfo
    {
        public List<ChamberTime> chamberTimes { get; set; }
    }

    public class GalleryImagesCategory
    {
        public string category { get; set; }
        public List<GalleryImages> galleryImages { get; set; }
    }
}
