namespace SelraNia.Common.Types {
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// A column chosen for the sub item tree, with the name it is shown under.
    /// </summary>
    [Serializable]
    public class SelectedField {
        public SelectedField(ColumnTypeEnum fieldColumn, string fieldName) {
            FieldColumn = fieldColumn;
            FieldName = fieldName;
        }

        public ColumnTypeEnum FieldColumn { get; set; }

        public string FieldName { get; set; }
    }
}
