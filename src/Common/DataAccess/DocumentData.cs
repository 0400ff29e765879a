/*
 * Runs SELECT queries against PostgreSQL through Npgsql and hands back the rows as DataTables.
 * Each public method passes its SQL and named parameters to Query, which opens its own connection
 * from the SelraNia connection string, fills a table and disposes everything before returning, so
 * no state is shared between calls. GetSubItems builds its column list at run time, adding one
 * subquery per requested document field to the recursive sub item query. GetDocPreview returns the
 * preview and passes the subject out.
 */
namespace SelraNia.Common.DataAccess {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Text;

    using Npgsql;

    #endregion

    /// <summary>
    /// Reads documents, their sub items and attachments from the database that the SelraNia connection string names.
    /// </summary>
    public static class DocumentData {

        #region --- Constants ---

        public const string ConnectionStringName = "SelraNia";

        /// <summary>
        /// Extension takes the letters and digits after the last dot of file_name, so
        /// "report.tar.gz" gives "gz"; a name without such an ending gives "" through COALESCE
        /// instead of null.
        /// </summary>
        private const string AttachmentsQuery =
            @"SELECT id AS ""ID"", column_name AS ""ColumnName"", note AS ""Note"", file_name AS ""FileName"", type AS ""Type"",
                     COALESCE(substring(file_name from '\.([A-Za-z0-9]+)$'), '') AS ""Extension"",
                     COALESCE(file_extension, '') AS ""FileExtension"", file_name AS ""BindableName""
              FROM attachments WHERE document_id = @docID ORDER BY id";

        /// <summary>
        /// The recursive part starts at the document's direct children and joins each level to its
        /// own children, so descendants at every depth are returned; ID and ParentID are cast to
        /// text, and {0} receives the field columns.
        /// </summary>
        private const string SubItemsQuery =
            @"WITH RECURSIVE sub AS (
                  SELECT * FROM documents WHERE parent_id = @docID
                  UNION ALL SELECT d.* FROM documents d JOIN sub ON d.parent_id = sub.id)
              SELECT id::text AS ""ID"", parent_id::text AS ""ParentID"", subject AS ""Text"", status AS ""Status"",
                     special_status AS ""SpecialStatus"", sender AS ""Sender"", recipient AS ""Recipient"",
                     created_date AS ""CreatedDate"", due_date AS ""DueDate""{0}
              FROM sub ORDER BY id";

        private const string FieldColumn =
            ", (SELECT value FROM document_fields f WHERE f.document_id = sub.id AND f.name = @field{0}) AS field{0}";

        private const string PreviewQuery = "SELECT subject, preview FROM documents WHERE id = @docID";

        #endregion

        #region --- Methods ---

        public static DataTable GetAttachments(long docID) {
            return Query(AttachmentsQuery, new NpgsqlParameter("docID", docID));
        }

        /// <summary>
        /// Reads the descendants of a document.
        /// </summary>
        /// <param name="docID">The document.</param>
        /// <param name="fieldNames">Document fields to read as well: the i-th in column field{i}.</param>
        public static DataTable GetSubItems(long docID, IList<string> fieldNames) {
            StringBuilder fieldColumns = new StringBuilder();
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter> { new NpgsqlParameter("docID", docID) };
            // With fieldNames ["A", "B"] this appends columns field0 and field1 and binds @field0
            // = "A", @field1 = "B"; an empty list leaves only the fixed columns.
            for (int i = 0; i < fieldNames.Count; i++) {
                fieldColumns.AppendFormat(FieldColumn, i);
                parameters.Add(new NpgsqlParameter("field" + i, fieldNames[i]));
            }
            // Only index numbers are formatted into the SQL text; the field names themselves
            // travel as parameters.
            return Query(string.Format(SubItemsQuery, fieldColumns), parameters.ToArray());
        }

        /// <exception cref="ArgumentException">No such document.</exception>
        public static string GetDocPreview(long docID, out string subject) {
            DataTable table = Query(PreviewQuery, new NpgsqlParameter("docID", docID));
            if (table.Rows.Count == 0)
                throw new ArgumentException(string.Format("Document #{0} does not exist.", docID), "docID");

            // Convert.ToString turns a database null into "", so a document without a subject or
            // preview gives empty strings.
            subject = Convert.ToString(table.Rows[0]["subject"]);
            return Convert.ToString(table.Rows[0]["preview"]);
        }

        private static DataTable Query(string sql, params NpgsqlParameter[] parameters) {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings[ConnectionStringName].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection)) {
                command.Parameters.AddRange(parameters);
                DataTable table = new DataTable();
                // The adapter opens and closes the connection itself around Fill.
                new NpgsqlDataAdapter(command).Fill(table);
                return table;
            }
        }

        #endregion
    }
}
