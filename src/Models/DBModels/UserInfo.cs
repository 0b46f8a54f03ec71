/*
 * Holds one user's contact and profile details as plain settable properties with no behaviour.
 */
using System.Collections.Generic;

namespace FightDiabetes.Models.DBModels
{
    public class UserInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Degrees, AboutMeDesc, ImagesUrl and OtherImagesUrl are lists that stay null until
        /// assigned.
        /// </summary>
        public List<string> Degrees { get; set; }
        public string PhNo { get; set; }
        public string WhatsapPhNo { get; set; }
        public string Email { get; set; }
        public List<string> AboutMeDesc { get; set; }
        public string WorkEmail { get; set; }
        public List<string> ImagesUrl { get; set; }
        public string Popup { get; set; }
        public List<string> OtherImagesUrl { get; set; }
        public string Disclaimer { get; set; }
        public int Scrolltime { get; set; }
    }
}
