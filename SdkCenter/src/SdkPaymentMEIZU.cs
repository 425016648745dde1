/*
 * Meizu payment handler, built the same way as the Huawei one. It returns an empty order id, sends
 * a pipe-joined extension string and uses its own callback script.
 */
using Multiserver;
using LitJson;
using UnityEngine;
using Nireus;
namespace SdkCenter
{
	class SdkPaymentMEIZU : SdkPaymentBase
	{

		public SdkPaymentMEIZU()
		{
		}
		public override string getOrderId(Map<string, string> map)
		{
			return "";
		}
		public override string getExtendData(Map<string, string> map)
		{
			string ext = "";
			string  passportToken = map["PASSPORT_TOKEN"]; 
			string serverId =  map["SERVER_ID"];
			string  goodsId =  map["PAY_ITEM"] ;
			// The order is token, then server, then item, with no trailing separator. For example,
			// "t", "5" and "g1" give "t|5|g1".
			ext = passportToken + "|" + serverId + "|" + goodsId;
			return ext;
		}
		public override string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback_meizu.php";
		}

	}
}
