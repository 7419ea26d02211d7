// Stands in for the Chartboost ad service: an interstitial request is logged and nothing is shown.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => UnityEngine.Debug.Log("Chartboost: interstitial requested at " + location);
    }
}
