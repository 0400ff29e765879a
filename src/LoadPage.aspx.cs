/*
 * Renders the page named by the url query value on the server and stores its HTML in session under
 * a new key. It then writes only that key back as the response, which ShowLoadedPage reads as
 * pageId to fetch the stored HTML.
 */
using System;
using System.Web;
using System.Web.Security;
using SelraNia.Web.Common;

namespace SelraNia.Web.Views.Rich
{
    public partial class LoadPage : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string url = Request.QueryString["url"];
			if(!string.IsNullOrEmpty(url))
			{
				// Server.Execute skips the URL authorization of the page it runs
				if (!UrlAuthorizationModule.CheckUrlAccessForPrincipal(VirtualPathUtility.Combine(Request.FilePath, url.Split('?')[0]), User, Request.HttpMethod))
				{
					Response.StatusCode = 401;
					// Response.End stops the request here, so the page is never run.
					Response.End();
				}

				System.IO.TextWriter writer = new System.IO.StringWriter();

				Server.Execute(url,writer);
				string pageHTML = writer.ToString();

                Guid id = Guid.NewGuid();
                // A new GUID per call keeps keys apart when several pages are loaded in the same
                // session.
                string key = "LoadedPage" + id.ToString();
                Session[key] = pageHTML;
                
                Response.Write(key);
				Response.End();
			}
		}
	}
}
