/*
 * Only Application_Error holds logic. It logs each unhandled exception as fatal, then transfers to
 * ErrorPage.htm when that file exists. Otherwise it writes the exception text as the response.
 */
using System;

using SelraNia.Common.Logging;

namespace SelraNia.Web.Views.Rich
{
	public class Global : System.Web.HttpApplication
	{
		protected void Application_Start(object sender, EventArgs e)
		{
		}

		protected void Session_Start(object sender, EventArgs e)
		{
		}

		protected void Application_BeginRequest(object sender, EventArgs e)
		{
		}

		protected void Application_AuthenticateRequest(object sender, EventArgs e)
		{
		}

		protected void Application_Error(object sender, EventArgs e)
		{
			Exception exception = Server.GetLastError();
			Log.GetLog().Fatal("Fatal error occurred.", exception);

			// The relative path is mapped against the directory of the request that failed.
			if (System.IO.File.Exists(Server.MapPath("ErrorPage.htm")))
			{
				Server.Transfer("ErrorPage.htm");
			}
			else
			{
				Response.Clear();
				// ToString gives the exception type, message and stack trace.
				Response.Write(exception.ToString());
				Response.End();
			}
		}

		protected void Session_End(object sender, EventArgs e)
		{
		}

		protected void Application_End(object sender, EventArgs e)
		{
		}
	}
}
