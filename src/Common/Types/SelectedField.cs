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

        /// <summary>
        /// The name of the field's column in the sub items table: CustomExpression + the name for a custom expression.
        /// </summary>
        public string ColumnName {
            get { return FieldColumn == ColumnTypeEnum.CustomExpression ? FieldColumn + FieldName : FieldColumn.ToString(); }
        }
    }
}
