/*
 * Shared string constants; logindetails is the Preferences key that holds the stored login JSON.
 */
namespace birthData.Gen_Classes
{
    public class clsConstants
    {
        public clsConstants()
        {
        }
        public const string successstring = "Success";
        public const string failedstring = "Error";
        public const string logindetails = "LoginCredential";
    }
}
