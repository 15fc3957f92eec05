/*
 * Lets the user buy or restore one in-app upgrade and records the result in the App's
 * UpgradePurchased flag. Clicking the upgrade button runs Purchase, which connects to the billing
 * service, restores the upgrade if an earlier purchase has the same product ID, and otherwise
 * starts a new purchase. The connection is closed on every exit path.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.InAppBilling;

namespace Xd6.Options
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpgradeOptionsPage : ContentPage
	{
        public UpgradeOptionsPage()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Any exception from connecting, querying or purchasing is caught and shown as a generic
        /// alert, and DisconnectAsync in the finally block runs after the early returns too.
        /// </summary>
        public async void Purchase()
        {
            try
            {
                string productId = "xd6extra";

                var connected = await CrossInAppBilling.Current.ConnectAsync();

                if (!connected)
                {
                    //we are offline or can't connect, don't try to purchase
                    await DisplayAlert("Error", "Unable to connect, please check connection", "OK");
                    return;
                }

                //check purchases

                var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);

                // The loop stops at the first matching product ID, so nothing already owned is
                // bought a second time.
                foreach (InAppBillingPurchase i in purchases)
                {
                    if (i.ProductId == productId)
                    {
                        await DisplayAlert("Success!", "Purchase restored", "OK");
                        ((App)Xamarin.Forms.Application.Current).UpgradePurchased = true;

                        return;
                    }
                }


                //In-app Purchase
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase, "apppayload");

                //Possibility that a null came through.
                if (purchase == null)
                {
                    ((App)Xamarin.Forms.Application.Current).UpgradePurchased = false;

                    //did not purchase
                    await DisplayAlert("Error", "Unexpected Error!", "OK");
                }
                else
                {
                    var id = purchase.Id;
                    var token = purchase.PurchaseToken;
                    var state = purchase.State;

                    

                    ((App)Xamarin.Forms.Application.Current).UpgradePurchased = true;
                }
            }
            catch
            {
                await DisplayAlert("Error", "Unexpected Error!", "OK");
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }

        private void UpgradeButton_Clicked(object sender, EventArgs e)
        {
            // Purchase is async void and is not awaited, so the save below starts once Purchase
            // reaches its first await.
            Purchase();
            Xamarin.Forms.Application.Current.SavePropertiesAsync();
        }
    }
}
