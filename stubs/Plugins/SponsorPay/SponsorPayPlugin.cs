// Stands in for the SponsorPay (Fyber) Unity plugin: an offer is always there and each video is watched to the end.
namespace SponsorPay
{
    public delegate void NativeExceptionHandler(string message);

    public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);

    public delegate void BrandEngageRequestErrorReceivedHandler(string message);

    public delegate void BrandEngageResultHandler(string message);

    public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string lastTransactionId);

    public delegate void ErrorHandler(RequestError error);

    public class RequestError
    {
    }

    public class SponsorPayPlugin
    {
        /// <summary>For tests: the result the next video reports instead of "CLOSE_FINISHED"
        /// ("CLOSE_ABORTED" when the user closes it early, "ERROR" when it fails); used once.</summary>
        public static string NextResult;

        public event NativeExceptionHandler OnNativeExceptionReceived;

        public event BrandEngageRequestResponseReceivedHandler OnBrandEngageRequestResponseReceived;

        public event BrandEngageRequestErrorReceivedHandler OnBrandEngageRequestErrorReceived;

        public event BrandEngageResultHandler OnBrandEngageResultReceived;

        public event DeltaOfCoinsResponseReceivedHandler OnDeltaOfCoinsReceived;

        public event ErrorHandler OnDeltaOfCoinsRequestFailed;

        /// <summary>Returns the credentials token the other calls would use.</summary>
        public string Start(string appId, string userId, string securityToken)
        {
            return appId + ":" + userId;
        }

        public void RequestBrandEngageOffers(string currencyName, bool queryVCS)
        {
            NativeMessages.Send(() => { if (OnBrandEngageRequestResponseReceived != null) OnBrandEngageRequestResponseReceived(true); });
        }

        public void StartBrandEngage()
        {
            string result = NextResult ?? "CLOSE_FINISHED";
            NextResult = null;
            NativeMessages.Send(() => { if (OnBrandEngageResultReceived != null) OnBrandEngageResultReceived(result); });
        }
    }
}
