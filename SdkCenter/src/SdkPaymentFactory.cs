/*
 * Picks the payment handler for a channel name. Each known name gets its own subclass, and
 * anything else falls back to SdkPaymentBase.
 */
namespace SdkCenter
{
	class SdkPaymentFactory
	{
		public static SdkPaymentBase create(string pass_type)
		{
			switch(pass_type)
			{
			case "UC":
				return new SdkPaymentUC();
			case "OPPO":
				return new SdkPaymentOPPO();
			case "360":
				return new SdkPayment360();
			case "XIAOMI":
				return new SdkPaymentXIAOMI();
			case "BAIDU":
				return new SdkPaymentBAIDU();
			case "MEIZU":
				return new SdkPaymentMEIZU();
			case "HUAWEI":
				return new SdkPaymentHUAWEI();
			// Unknown or null names land here, so callers always get a payment object back.
			default:
				return new SdkPaymentBase();
			}
		}
	}
}
