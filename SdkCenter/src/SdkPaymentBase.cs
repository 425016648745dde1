using Multiserver;
using LitJson;
using Nireus;
namespace SdkCenter
{
	/// <summary>
	/// Plain payment handler: SdkPaymentFactory gives it for a pass type it does not know, and each
	/// store's handler derives from it.
	/// </summary>
	class SdkPaymentBase
	{
		public virtual string getOrderId(Map<string, string> map)
		{
			return map["ORDER_ID"];
		}
		public virtual string getExtendData(Map<string, string> map)
		{
			return JsonMapper.ToJson(map);
		}
		public virtual string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback.php";
		}
	}
}
