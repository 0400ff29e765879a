using System;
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
				System.IO.TextWriter writer = new System.IO.StringWriter();

				Server.Execute(url,writer);
				string pageHTML = writer.ToString();

                Guid id = Guid.NewGuid();
                string key = "LoadedPage" + id.ToString();
                Session[key] = pageHTML;
                
                Response.Write(key);
				Response.End();
			}
		}
	}
}
