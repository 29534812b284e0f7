/*
 * Extends WebClient so each request it creates gets Timeout in milliseconds, which starts at 5000.
 */
using System.Net;
using System;

namespace dradevex
{
	public class WebClientTimeout : WebClient
	{
		public WebClientTimeout()
		{
			Timeout = 5000;
		}

		public int Timeout { get; set; }

		protected override WebRequest GetWebRequest(Uri address)
		{
			var wr = base.GetWebRequest(address);
			wr.Timeout = Timeout;
			return wr;
		}
	}
}
