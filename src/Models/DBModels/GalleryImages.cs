/*
 * One gallery picture in high and low resolution; HomeRepository groups these by Category into
 * GalleryImagesCategory sections.
 */
namespace FightDiabetes.Models.DBModels
{
    public class GalleryImages
    {
        public int Id { get; set; }
        public string Category { get; set; }
        public string ImageUrlHighRes { get; set; }
        public string ImageUrlLowRes { get; set; }
        public string Caption { get; set; }
        public string Source { get; set; }
    }
}
