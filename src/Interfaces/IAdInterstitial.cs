/*
 * One-member contract through which shared code asks the platform to show an interstitial ad.
 */
namespace birthData.Interfaces
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
