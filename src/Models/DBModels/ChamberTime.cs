/*
 * One listed slot of a chamber; ChamberInfoId is matched against ChamberInfo.Id to attach it to
 * its chamber.
 */
namespace FightDiabetes.Models.DBModels
{
    public class ChamberTime
    {
        public int Id { get; set; }
        public int ChamberInfoId { get; set; }
        public string DaysOfChamber { get; set; }
        public string TimingsOfChamber { get; set; }
    }
}
