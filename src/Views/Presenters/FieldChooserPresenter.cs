/*
 * Decides which columns the sub item tree shows: saved choices are read from and written back
 * through the view, and four defaults (Text, Status, Sender, CreatedDate) apply when nothing is
 * saved. Display names come from resource strings keyed "Column" plus the enum name, such as
 * "ColumnStatus".
 */
namespace SelraNia.Web.Views.Presenters {
    #region Using Directives

    using System.Collections.Generic;

    using SelraNia.Common.Types;
    using SelraNia.Web.Views.Common.Interfaces;

    #endregion

    public class FieldChooserPresenter : BaseViewPresenter {
        private static readonly ColumnTypeEnum[] DefaultColumns = {
            ColumnTypeEnum.Text, ColumnTypeEnum.Status, ColumnTypeEnum.Sender, ColumnTypeEnum.CreatedDate
        };

        private readonly IFieldChooserView _view;

        public FieldChooserPresenter(IFieldChooserView view) : base(view) {
            _view = view;
        }

        /// <summary>
        /// Gets the fields that the view saved, else the default ones.
        /// </summary>
        public List<SelectedField> GetSelectedFields() {
            // Only null means nothing is saved; an empty saved list is returned as it is.
            return _view.LoadSelectedColumns() ?? GetDefaultFields();
        }

        public void SetSelectedFields(List<SelectedField> fields) {
            _view.SaveSelectedColumns(fields);
        }

        public string GetColumnTypeEnumDispayString(ColumnTypeEnum column) {
            return GetDisplayString(column);
        }

        /// <summary>
        /// Gets the fields that the sub item view shows when none are chosen.
        /// </summary>
        public static List<SelectedField> GetDefaultFields() {
            List<SelectedField> fields = new List<SelectedField>();
            foreach (ColumnTypeEnum column in DefaultColumns)
                fields.Add(new SelectedField(column, GetDisplayString(column)));
            return fields;
        }

        private static string GetDisplayString(ColumnTypeEnum column) {
            // ResourceManager.GetString gives null where no resource has the key.
            return Resources.Resources.ResourceManager.GetString("Column" + column);
        }
    }
}
