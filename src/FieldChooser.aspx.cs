/*
 * Lets the user choose which columns to show and in what order, using two DevExpress list boxes.
 * On the first request the show list is filled from the presenter's saved selection, and the
 * available list from every other ColumnTypeEnum value. OK rebuilds a SelectedField list from the
 * show list in its order, gives it to the presenter, and runs parent.FieldChooserEnded() in the
 * browser. SaveSelectedColumns and LoadSelectedColumns store and read the selection through a
 * cookie.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using SelraNia.Common.Types;
using SelraNia.Common.Utilities;
using SelraNia.Web.Common;
using SelraNia.Web.Views.Common.Interfaces;
using SelraNia.Web.Views.Presenters;
using SelraNia.Web.Views.Rich.Code;
using DevExpress.Web.ASPxClasses;
using DevExpress.Web.ASPxEditors;

namespace SelraNia.Web.Views.Rich
{
	public partial class FieldChooser : ViewPage, IFieldChooserView
	{
		private FieldChooserPresenter m_presenter;

		public FieldChooserPresenter Presenter
		{
			get
			{
				if (m_presenter == null)
				{
					m_presenter = new FieldChooserPresenter(this);
				}

				return m_presenter;
			}

			set
			{
				m_presenter = value;
			}
		}

		public override BaseViewPresenter BasePresenter
		{
			get { return Presenter; }
		}

		#region Events

		protected void Page_Load(object sender, EventArgs e)
		{
			// No caching and an expiry in the past make the browser fetch a fresh copy each time,
			// so it never shows an old selection.
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
			Response.Cache.SetExpires(DateTime.Now.AddDays(-1));

			// The lists are filled only on the first request. On postback their contents,
			// including changes made in the browser, come back from the controls.
			if (!Page.IsPostBack)
			{
				FillListChooseFieldsFromCookies();
				FillListAvailableFields();
				PrepareViewForCulture();
			}

			// Runs on every request, postbacks included, because registered script blocks are not
			// kept between requests.
			WritePageScripts();
		}
		
		private void WritePageScripts()
		{
			// Declares a global strings array holding the localized text that client script shows
			// when a column is already in the list.
			string js = "strings = new Array();";
			js += "strings[\"column_already_exists\"] = \"" + Resources.Resources.ColumnAlreadyExists + "\";";
			ClientScript.RegisterClientScriptBlock(GetType(), "languages", js, true);
		}

		private void PrepareViewForCulture()
		{
			if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
			{
				pageBody.Attributes["dir"] = "rtl";

				lstShowFields.Attributes["dir"] = "rtl";
				lstShowFields.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;

				lstAvailableFields.Attributes["dir"] = "rtl";
				lstAvailableFields.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
			}
		}


		private void FillListChooseFieldsFromCookies()
		{
            foreach(SelectedField sf in Presenter.GetSelectedFields())
            {
                string fieldName = sf.FieldName;
                // A custom expression's value is the enum name followed by the field name, so
                // several can be listed apart. For example "Total" gets the value
                // "CustomExpressionTotal". Other fields use the bare enum name.
                if (sf.FieldColumn != ColumnTypeEnum.CustomExpression)
                {
                    lstShowFields.Items.Add(new ListEditItem(fieldName, sf.FieldColumn.ToString()));
                }
                else
                {
                    lstShowFields.Items.Add(new ListEditItem(fieldName, sf.FieldColumn.ToString() + fieldName));
                }
            }
		}

        private void FillListAvailableFields()
        {
            string dispayString;
            foreach (ColumnTypeEnum column in Enum.GetValues(typeof(ColumnTypeEnum)))
            {
                    // CustomExpression is never offered here, since those come only from the saved
                    // selection.
                    if (column != ColumnTypeEnum.CustomExpression)
                    {
                        dispayString = Presenter.GetColumnTypeEnumDispayString(column);
                        // A field is offered only when its display text, compared after trimming,
                        // is not already in the show list.
                        if (lstShowFields.Items.FindByTextWithTrim(dispayString) == null)
                        {
                            lstAvailableFields.Items.Add(dispayString,column.ToString());
                        }
                    }
            }
        }

		protected void btnOK_Click(object sender, EventArgs e)
		{
            List<SelectedField> selectedFields = new List<SelectedField>();
            foreach (ListEditItem item in lstShowFields.Items)
			{
				// The value prefix tells a custom expression apart. Any other value must parse
				// back to a ColumnTypeEnum name, or Enum.Parse throws.
				if (item.Value.ToString().StartsWith(ColumnTypeEnum.CustomExpression.ToString()))
				{
					selectedFields.Add(new SelectedField(ColumnTypeEnum.CustomExpression, item.Text));
				}
                else
                {
                    selectedFields.Add(new SelectedField(
                        (ColumnTypeEnum)Enum.Parse(typeof (ColumnTypeEnum), item.Value.ToString()),
                        item.Text));
                }
			}
            Presenter.SetSelectedFields(selectedFields);

			string js = "parent.FieldChooserEnded();";
			ClientScript.RegisterClientScriptBlock(GetType(), "RefreshAndClose", js, true);
		}

		public void SaveSelectedColumns(List<SelectedField> columns)
		{
			if (Request.Cookies.Get(SettingsHelper.SelectedColumnsCookieName) != null)
			{
				Request.Cookies.Remove(SettingsHelper.SelectedColumnsCookieName);
			}
			
			HttpCookie cookie = new HttpCookie(SettingsHelper.SelectedColumnsCookieName);
			// The new response cookie carries the serialized list and lasts 50 years.
			cookie.Expires = DateTime.Now.AddYears(50);
            cookie.Value = ObjectSerializer.SerializeObjectToString(columns);
			Response.Cookies.Add(cookie);
		}

        public List<SelectedField> LoadSelectedColumns()
        {
            // Reads the selection back through SettingsHelper, the counterpart of the cookie
            // written above.
            return SettingsHelper.LoadSelectedColumns();
        }
		#endregion

		#region Abstract Methods

		public override void PrepareViewForCompactMode()
		{
		}

		public override void PrepareViewForFullMode()
		{
		}
		#endregion
	}
}
