namespace SelraNia.Common.Types {
    /// <summary>
    /// The fields that the sub item tree can show, each the name of a column of the sub items table;
    /// CustomExpression stands for a document field chosen by its name.
    /// </summary>
    public enum ColumnTypeEnum {
        Text,
        Status,
        Sender,
        Recipient,
        CreatedDate,
        DueDate,
        CustomExpression
    }
}
