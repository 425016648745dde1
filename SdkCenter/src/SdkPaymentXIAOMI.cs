using Nireus;
namespace SdkCenter
{
	/// <summary>
	/// Payment handler for the XIAOMI store, built by SdkPaymentFactory for pass type "XIAOMI".
	/// </summary>
	class SdkPaymentXIAOMI : SdkPaymentBase
	{
		public override string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback_xiaomi.php";
		}
	}
}
