/*
 * Builds JSON request bodies for native-order payment calls and sends them through
 * WeChatPay.Model.wxPayHelper, returning each raw response string unparsed. Every method takes its
 * base URL from Native_PayUrl and its path from a matching path helper, then passes the same three
 * static values as credentials to HttpPost or HttpGet. The static constructor sets the four fields
 * once, and every call only reads them. Orders created here request profit sharing, which
 * Native_ProfitSharing later splits by transaction_id.
 */
using System.Windows.Forms;
using ZXing.Common;
using ZXing.QrCode;

namespace LannoVel
{
	public static class WeChatPayMain
	{
		/// <summary>
		/// The fields are used by position, not by name: mch_id is sent as the body's appid, secret
		/// as mchid and as the first credential, and apiKey and appId as the last two credentials.
		/// </summary>
		private static string mch_id;
		private static string secret;
		private static string apiKey;
		private static string appId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static WeChatPayMain()
		{
			mch_id = "YOUR_APP_ID";
			secret = "YOUR_MCH_ID";
			appId = "YOUR_CERT_SERIAL_NO";
			apiKey = "YOUR_PRIVATE_KEY";
		}

        /// <summary>
        /// Money is the total in the currency's smallest unit, and WxPayForm passes softfee * 100,
        /// so 179 becomes 17900. Setting settle_info.profit_sharing is what makes a later
        /// Native_ProfitSharing call on this order's transaction possible.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Native_CreateOrder(string description, string out_trade_no, string time_expire, string notify_url, int Money)
		{
			string platformUrl = WeChatPay.Model.wxPayHelper.Native_PayUrl();
			string strPath = WeChatPay.Model.wxPayHelper.Native_CreateOrderPath();
			string body = Newtonsoft.Json.JsonConvert.SerializeObject(new
			{
				appid = WeChatPayMain.mch_id,
				mchid = WeChatPayMain.secret,
				description = description,
				out_trade_no = out_trade_no,
				time_expire = time_expire,
				notify_url = notify_url,
				amount = new { total = Money, currency = "CNY" },
				settle_info = new { profit_sharing = true }
			});
			return WeChatPay.Model.wxPayHelper.HttpPost(platformUrl, strPath, body, WeChatPayMain.secret, WeChatPayMain.apiKey, WeChatPayMain.appId);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Native_QueryOrder(string out_trade_no)
		{
			string uri = WeChatPay.Model.wxPayHelper.Native_PayUrl();
			// The query path is built from the order number together with secret, the same value
			// that other requests send as mchid.
			string requestPath = WeChatPay.Model.wxPayHelper.Native_QueryOrderPath(out_trade_no, WeChatPayMain.secret);
			return WeChatPay.Model.wxPayHelper.HttpGet(uri, requestPath, WeChatPayMain.secret, WeChatPayMain.apiKey, WeChatPayMain.appId);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Native_CloseOrder(string out_trade_no)
		{
			string platformUrl = WeChatPay.Model.wxPayHelper.Native_PayUrl();
			string strPath = WeChatPay.Model.wxPayHelper.Native_CloseOrderPath(out_trade_no);
			// The body carries only the merchant value, because the order number is already part
			// of the path.
			string body = Newtonsoft.Json.JsonConvert.SerializeObject(new
			{
				mchid = WeChatPayMain.secret
			});
			return WeChatPay.Model.wxPayHelper.HttpPost(platformUrl, strPath, body, WeChatPayMain.secret, WeChatPayMain.apiKey, WeChatPayMain.appId);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Native_OrderRefund(string out_trade_no, int Money)
		{
			string platformUrl = WeChatPay.Model.wxPayHelper.Native_PayUrl();
			string strPath = WeChatPay.Model.wxPayHelper.Native_OrderRefundPath();
			// The refund number is the order number with "1" appended, so order 123 gives refund
			// 1231, and repeated calls for one order send the same refund number. Refund and total
			// are both Money, so the whole amount is refunded.
			string body = Newtonsoft.Json.JsonConvert.SerializeObject(new
			{
				out_trade_no = out_trade_no,
				out_refund_no = out_trade_no + "1",
				amount = new { refund = Money, total = Money, currency = "CNY" }
			});
			return WeChatPay.Model.wxPayHelper.HttpPost(platformUrl, strPath, body, WeChatPayMain.secret, WeChatPayMain.apiKey, WeChatPayMain.appId);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Native_ProfitSharing(string transaction_id, string out_order_no, int sharingamount)
		{
			string platformUrl = WeChatPay.Model.wxPayHelper.Native_PayUrl();
			string strPath = WeChatPay.Model.wxPayHelper.Native_CreatePSPath();
			string body = Newtonsoft.Json.JsonConvert.SerializeObject(new
			{
				appid = WeChatPayMain.mch_id,
				transaction_id = transaction_id,
				out_order_no = out_order_no,
				receivers = new object[]
				{
					new
					{
						// A single receiver of type MERCHANT_ID gets all of sharingamount, in the
						// same unit as the order total, and unfreeze_unsplit is always sent as
						// true.
						type = "MERCHANT_ID",
						account = "RECEIVER_ACCOUNT_PLACEHOLDER",
						amount = sharingamount,
						description = "分成"
					}
				},
				unfreeze_unsplit = true
			});
			return WeChatPay.Model.wxPayHelper.HttpPost(platformUrl, strPath, body, WeChatPayMain.secret, WeChatPayMain.apiKey, WeChatPayMain.appId);
		}
	}
}
