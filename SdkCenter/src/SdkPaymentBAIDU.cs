using Nireus;
namespace SdkCenter
{
	/// <summary>
	/// Payment handler for the BAIDU store, built by SdkPaymentFactory for pass type "BAIDU".
	/// </summary>
	class SdkPaymentBAIDU : SdkPaymentBase
	{
		public override string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback_baidu.php";
		}
	}
}
