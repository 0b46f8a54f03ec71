/*
 * A hospital linked to a user through UserInfoId; HomeRepository copies Active from the row
 * without filtering on it.
 */
namespace FightDiabetes.Models.DBModels
{
    public class HospitalInfo
    {
        public int Id { get; set; }
        public string OrgName { get; set; }
        public string AddressOfHospital { get; set; }
        public string Location { get; set; }
        public string Coordinates { get; set; }
        public int UserInfoId { get; set; } // FK
        public bool Active { get; set; }
    }
}
