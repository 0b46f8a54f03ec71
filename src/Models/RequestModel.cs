/*
 * Declares RequestModel, a class with no members.
 */
using System.Web;


namespace FightDiabetes.Models
{
 public class RequestModel
 {
 }
}
