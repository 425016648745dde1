using Nireus;
namespace SdkCenter
{
	/// <summary>
	/// Payment handler for the UC store, built by SdkPaymentFactory for pass type "UC".
	/// </summary>
	class SdkPaymentUC : SdkPaymentBase
	{
		public override string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback_uc.php";
		}
	}
}
