/*
 * Huawei payment handler. It returns an empty order id, joins the passport token, server id and
 * pay item into one extension string, and names its own callback script under the web root.
 */
using Multiserver;
using LitJson;
using UnityEngine;
using Nireus;
namespace SdkCenter
{
	class SdkPaymentHUAWEI : SdkPaymentBase
	{

		public SdkPaymentHUAWEI()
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
			// Example: token "t", server "5" and item "g1" give "t|5|g1".
			ext = passportToken + "|" + serverId + "|" + goodsId;
			return ext;
		}
		public override string getPayCallbackUrl()
		{
			return Nireus.Utils.getWebRoot() + "pay_callback_huawei.php";
		}

	}
}
