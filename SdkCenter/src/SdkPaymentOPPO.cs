using Nireus;
namespace SdkCenter
{
	/// <summary>
	/// Payment handler for the OPPO store, built by SdkPaymentFactory for pass type "OPPO".
	/// </summary>
	class SdkPaymentOPPO : SdkPaymentBase
	{
		public override string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback_oppo.php";
		}
	}
}
