/*
 * Describes one chamber; HomeRepository uses it as the base of ChamberDetails and attaches timings
 * to it by Id.
 */
namespace FightDiabetes.Models.DBModels
{
    public class ChamberInfo
    {
        public int Id { get; set; }
        public string NameOfChamber { get; set; }
        public string Address { get; set; }
        public string LocationOfChamber { get; set; }
        public string Coordinates { get; set; }
        public bool Active { get; set; }
    }
}
