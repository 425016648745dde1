using System;
using Multiserver;
using SdkCenter;

namespace SdkCenterExample
{
	/// <summary>
	/// Args: &lt;pass type&gt; &lt;PASSPORT_TOKEN&gt; &lt;SERVER_ID&gt; &lt;PAY_ITEM&gt; [&lt;ORDER_ID&gt;].
	/// Prints the handler that the factory gives and its payment parameters.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			Map<string, string> map = new Map<string, string>();
			map["PASSPORT_TOKEN"] = args[1];
			map["SERVER_ID"] = args[2];
			map["PAY_ITEM"] = args[3];
			if (args.Length > 4)
			{
				map["ORDER_ID"] = args[4];
			}
			SdkPaymentBase payment = SdkPaymentFactory.create(args[0]);
			Console.WriteLine(payment.GetType().Name);
			Console.WriteLine(payment.getOrderId(map));
			Console.WriteLine(payment.getExtendData(map));
			Console.WriteLine(payment.getPayCallbackUrl());
		}
	}
}
