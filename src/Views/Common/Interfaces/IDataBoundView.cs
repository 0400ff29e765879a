namespace SelraNia.Web.Views.Common.Interfaces {
    #region Using Directives

    using System.Data;

    #endregion

    /// <summary>
    /// A view that shows a table of the data set that its presenter hands it.
    /// </summary>
    public interface IDataBoundView : IView {
        void BindDataToView();

        string KeyFieldName { get; set; }

        DataSet DataSource { get; set; }

        string DataMember { get; set; }
    }
}
