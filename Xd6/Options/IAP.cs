/*
 * Buys or restores a single in-app product through the InAppBilling plugin and reports the result
 * in the static Outcome string, which callers read after awaiting. Each method picks the product
 * id by platform, connects, queries the store, and sets App.UpgradePurchased on success. Each one
 * always disconnects in finally, including after an early return or an exception.
 */
using Plugin.InAppBilling;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xd6.Options {
    public static class IAP {
        const string ANDROID_PID = "xd6extra";
        const string IOS_PID = "xd6.extra.ios";
        /// <summary>
        /// Holds the result text of the most recent Purchase or Restore; both set it on every path
        /// through their try/catch.
        /// </summary>
        public static string Outcome { get; set; }

        public static async Task Purchase()
        {
            try
            {
                string productId = ANDROID_PID;
                // Any platform other than iOS uses the Android product id.
                if (Device.RuntimePlatform == Device.iOS)
                    productId = IOS_PID;
                var connected = await CrossInAppBilling.Current.ConnectAsync(true);
                if (!connected)
                {
                    //we are offline or can't connect, don't try to purchase
                    Outcome = "Connection Error";
                    return;
                }

                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase);

                //possibility that a null came through.
                if (purchase == null)
                {
                    ((App)Application.Current).UpgradePurchased = false;
                    // A null purchase clears the upgrade flag, unlike Restore, which only ever
                    // sets it.
                    Outcome = "Purchase failed";
                    //did not purchase
                }
                else
                {
                    var id = purchase.Id;
                    var token = purchase.PurchaseToken;
                    var state = purchase.State;
                    ((App)Application.Current).UpgradePurchased = true;
                    Outcome = "Purchase complete";
                }
            }
            catch (System.Exception ex)
            {
                Outcome = "Unexpected Error: " + ex.Message;
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }

        public static async Task Restore()
        {
            try
            {
                string productId = ANDROID_PID;
                if (Device.RuntimePlatform == Device.iOS)
                    productId = IOS_PID;
                var connected = await CrossInAppBilling.Current.ConnectAsync(true);
                if (!connected)
                {
                    //we are offline or can't connect, don't try to restore
                    Outcome = "Connection Error";
                    return;
                }

                var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);

                //check for previous purchases
                Outcome = "No purchase found";
                // Outcome is set to "No purchase found" before this loop, so that text stays
                // unless a purchase with this platform's product id matches; the first match sets
                // the flag and stops the loop.
                foreach (var p in purchases)
                    if (p.ProductId == productId)
                    {
                        Outcome = "Purchase restored";
                        ((App)Application.Current).UpgradePurchased = true;
                        break;
                    }
            }
            catch (System.Exception ex)
            {
                // An exception leaves UpgradePurchased unchanged.
                Outcome = "Unexpected Error: " + ex.Message;
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }

        }
    }
}
