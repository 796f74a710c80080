/*
 * WebClient subclass that applies its Timeout, in milliseconds with a default of 60000, to each
 * request it creates.
 */
using System;
using System.Net;

public class TimeoutWebClient : WebClient
	{
		// Timeout in milliseconds, default = 60,000 msec
		public int Timeout { get; set; }

		public TimeoutWebClient () : base()
		{
			this.Timeout = 60000;
		}

		public TimeoutWebClient (int timeout) : base()
		{
			this.Timeout = timeout;
		}

		protected override WebRequest GetWebRequest(Uri address)
		{
			WebRequest request = base.GetWebRequest(address);
			// Read each time a request is created, so changing Timeout affects only later
			// requests.
			request.Timeout = this.Timeout;
			return request;
		}
	}
