/*
 * Abstract base holding an API key and secret for signed requests; both start empty, and only the
 * secret is settable outside subclasses.
 */
namespace WeChatPay.Common.Signing
{
	internal abstract class SignedRequestBase
	{
		protected string apiKey;
		protected string apiSecret;

		public string ApiKey
		{
			get
			{
				return apiKey;
			}
		}

		public string ApiSecret
		{
			get
			{
				return apiSecret;
			}
			set
			{
				apiSecret = value;
			}
		}

		protected SignedRequestBase()
		{
			apiKey = "";
			apiSecret = "";
		}
	}
}
