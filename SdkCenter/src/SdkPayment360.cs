using Nireus;
namespace SdkCenter
{
	/// <summary>
	/// Payment handler for the 360 store, built by SdkPaymentFactory for pass type "360".
	/// </summary>
	class SdkPayment360 : SdkPaymentBase
	{
		public override string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback_360.php";
		}
	}
}
