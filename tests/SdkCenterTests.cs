/*
 * Tests SdkPaymentFactory and its handlers. The factory must match pass types exactly, case
 * included, and give SdkPaymentBase for lowercase, null, empty or unknown ones. MEIZU and HUAWEI
 * handlers join token, server and item with '|' and give an empty order id. The base handler and
 * UC read ORDER_ID and serialize the whole map.
 */
using System;
using System.Collections.Generic;
using Multiserver;
using Xunit;

namespace SdkCenter.Tests
{
	public class SdkCenterTests
	{
		static Map<string, string> Order()
		{
			// Callback URLs come from WEB_ROOT through Nireus.Utils.getWebRoot, so it is set
			// before each order.
			Environment.SetEnvironmentVariable("WEB_ROOT", "http://localhost/game/");
			Map<string, string> map = new Map<string, string>();
			map["PASSPORT_TOKEN"] = "abc";
			map["SERVER_ID"] = "3";
			map["PAY_ITEM"] = "g10";
			return map;
		}

		[Theory]
		[InlineData("UC", "SdkPaymentUC")]
		[InlineData("OPPO", "SdkPaymentOPPO")]
		[InlineData("360", "SdkPayment360")]
		[InlineData("XIAOMI", "SdkPaymentXIAOMI")]
		[InlineData("BAIDU", "SdkPaymentBAIDU")]
		[InlineData("MEIZU", "SdkPaymentMEIZU")]
		[InlineData("HUAWEI", "SdkPaymentHUAWEI")]
		[InlineData("meizu", "SdkPaymentBase")]
		[InlineData(null, "SdkPaymentBase")]
		[InlineData("NOKIA", "SdkPaymentBase")]
		public void FactoryGivesHandlerOfPassType(string passType, string handler)
		{
			Assert.Equal(handler, SdkPaymentFactory.create(passType).GetType().Name);
		}

		[Theory]
		[InlineData("MEIZU", "pay_callback_meizu.php")]
		[InlineData("HUAWEI", "pay_callback_huawei.php")]
		public void JoinedExtendData(string passType, string page)
		{
			SdkPaymentBase payment = SdkPaymentFactory.create(passType);
			Map<string, string> map = Order();
			Assert.Equal("abc|3|g10", payment.getExtendData(map));
			Assert.Equal("", payment.getOrderId(map));
			Assert.Equal("http://localhost/game/" + page, payment.getPayCallbackUrl());
			// Without SERVER_ID the joined extend data throws KeyNotFoundException, since Map is a
			// Dictionary.
			map.Remove("SERVER_ID");
			Assert.Throws<KeyNotFoundException>(delegate { payment.getExtendData(map); });
		}

		[Theory]
		[InlineData("UC", "pay_callback_uc.php")]
		[InlineData("", "pay_callback.php")]
		public void BaseOrderIdAndExtendData(string passType, string page)
		{
			SdkPaymentBase payment = SdkPaymentFactory.create(passType);
			Map<string, string> map = Order();
			map["ORDER_ID"] = "o42";
			Assert.Equal("o42", payment.getOrderId(map));
			// The test expects the keys in the order they were added.
			Assert.Equal("{\"PASSPORT_TOKEN\":\"abc\",\"SERVER_ID\":\"3\",\"PAY_ITEM\":\"g10\",\"ORDER_ID\":\"o42\"}", payment.getExtendData(map));
			Assert.Equal("http://localhost/game/" + page, payment.getPayCallbackUrl());
		}
	}
}
