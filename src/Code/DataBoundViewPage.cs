namespace SelraNia.Web.Views.Rich.Code {
    #region Using Directives

    using System.Data;

    using SelraNia.Web.Views.Common.Interfaces;
    
    #endregion

    /// <summary>
    /// Declares the data properties and methods which will be added to the 
    /// <see cref="ViewPage" /> class when used with items requiring data binding.
    /// </summary>
    public abstract class DataBoundViewPage : ViewPage, IDataBoundView {

        #region --- IDataBoundView Members ---

        /// <summary>
        /// Derived pages do the actual binding from DataSource, DataMember and KeyFieldName. The
        /// three properties are plain storage with no checks, so any of them may be null.
        /// </summary>
        public abstract void BindDataToView();
        
        public string KeyFieldName { get;set;}

        public DataSet DataSource {get;set;}

        public string DataMember {get;set;}

        #endregion

    }
}
