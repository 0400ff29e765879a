/*
 * Drives the field chooser page from start to finish. It reads the options of its two list boxes,
 * then builds the post that the page's submit script would make, with the list box states written
 * as [text, value] JSON pairs. Finally it checks that the sub-item view shows the chosen columns
 * in the chosen order, including the values of a custom Region column. A second test round-trips a
 * list of SelectedField through ObjectSerializer and checks that the string holds only letters,
 * digits, '_' and '-'.
 */
namespace SelraNia.Web.Views.Rich.Tests {
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using SelraNia.Common.Types;
    using SelraNia.Common.Utilities;

    using Xunit;

    #endregion

    public class FieldChooserTests {
        private const string Path = "FieldChooser.aspx?UserID=1&DocID=1";

        /// <summary>
        /// The options of a list box, as text=value.
        /// </summary>
        private static string[] Options(string html, string list) {
            // The lazy pattern with Singleline takes everything from the select with this id up to
            // its first closing tag, across line breaks. Each option becomes "text=value" with the
            // text trimmed, so <option value="Text">Subject</option> gives "Subject=Text". The
            // pattern needs value to be the option's first attribute.
            string select = Regex.Match(html, "<select id=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value;
            return Regex.Matches(select, "<option value=\"([^\"]*)\">\\s*(.*?)\\s*</option>", RegexOptions.Singleline)
                .Cast<Match>().Select(m => m.Groups[2].Value + "=" + m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void FieldChooser_SavesTheChosenColumnsThatSubItemViewThenShows() {
            Site site = new Site().WithCookie("ABUID", "1");
            string page = site.Get(Path);
            Assert.Equal(new[] { "Subject=Text", "Status=Status", "From=Sender", "Created=CreatedDate" }, Options(page, "lstShowFields"));
            Assert.Equal(new[] { "To=Recipient", "Due date=DueDate" }, Options(page, "lstAvailableFields"));

            // The post that the page's script makes after adding "To" and a custom "Region" moved up
            Dictionary<string, string> form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            // Custom columns carry the value CustomExpression + name, here
            // "CustomExpressionRegion", which is the column name that SubItemViewPresenter.Load
            // gives a custom field. The order of the pairs is the order expected in the view.
            form["lstShowFields"] = "[[\"Subject\",\"Text\"],[\"Region\",\"CustomExpressionRegion\"],[\"To\",\"Recipient\"]]";
            form["lstAvailableFields"] = "[[\"Due date\",\"DueDate\"]]";
            form["btnOK"] = "OK";
            Assert.Contains("parent.FieldChooserEnded();", site.Post(Path, form));

            string view = site.Get("SubItemView.aspx?DocID=1&UserID=1");
            // After the blank first caption, the columns follow the posted order: Subject, then
            // Region, then To.
            Assert.Equal(new[] { " ", "Subject", "Region", "To" }, Site.Headers(view));
            // The Region cell shows the document's value for that field, next to the recipient.
            Assert.Contains("</td><td>North</td><td>Dana</td>", view);
            Assert.Equal(new[] { "Subject=Text", "Region=CustomExpressionRegion", "To=Recipient" }, Options(site.Get(Path), "lstShowFields"));
        }

        [Fact]
        public void ObjectSerializer_CarriesSelectedFieldsThroughACookieValue() {
            List<SelectedField> fields = new List<SelectedField> {
                new SelectedField(ColumnTypeEnum.Status, "Status"), new SelectedField(ColumnTypeEnum.CustomExpression, "Region")
            };
            string value = ObjectSerializer.SerializeObjectToString(fields);
            // The serialized string must contain only letters, digits, '_' and '-'.
            Assert.Matches("^[A-Za-z0-9_-]+$", value);

            List<SelectedField> read = (List<SelectedField>) ObjectSerializer.DeserializeObjectFromString(value);
            Assert.Equal(new[] { "Status:Status", "CustomExpression:Region" }, read.Select(f => f.FieldColumn + ":" + f.FieldName));
        }
    }
}
