/*
 * Base class that copies clsGen's Token and userid into fields as each instance is created.
 */
using System.Net.Http;

namespace birthData.Models
{
   public class clsValidateUser
    {
         
        public string Token = birthData.Gen_Classes.clsGen.Token;
        public string Userid = birthData.Gen_Classes.clsGen.userid;
    }
}
