/*
 * Static settings read by clsApi: the user id, key, client id and secret stamped onto outgoing
 * payloads, plus relative route paths meant to follow a root URL.
 */
namespace birthData
{
	public class clsSetting
	{
		public clsSetting() { }

		public static string userid = "demo_user";

		public static string MyAPIKey = "YOUR_MY_API_KEY";
		
		public static string panchang = "panchang/getPanchangDetails";
		public static string lc = "Horo/getchart";
		public static string pp = "Horo/getpp";

		public static string clientid_bd = "YOUR_CLIENT_ID";
		public static string secretkey_bd = "YOUR_SECRET_KEY_BD";
		public static string save_bd = "bd/saveupdate";
		public static string delete_bd = "bd/Del";
		public static string getAll_bd = "bd/getall";
	}
}
