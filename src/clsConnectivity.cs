/*
 * Keeps clsGen.NetConnected in step with the device's network state. It checks once on
 * construction and again on every connectivity change, and it shows a toast whenever full internet
 * access is missing.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace birthData
{
	public class clsConnectivity
	{
		public clsConnectivity()
		{
			chkInternet();
			Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
		}

		void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
		{
			chkInternet();
		}

		void chkInternet()
		{
			if (Connectivity.NetworkAccess != NetworkAccess.Internet)
			{
				clsGen.NetConnected = false;
				displayAlert();
			}
			else
			{
				clsGen.NetConnected = true;
			}
		}

		public void displayAlert()
		{
			DependencyService.Get<IToastMessage>().Show("No Internet Connection");
		}
	}
}
