-- Sample documents: 1 with sub items two levels deep, a file and a link attachment; 5 with nothing.
INSERT INTO documents (id, parent_id, subject, status, special_status, sender, recipient, created_date, due_date, preview) VALUES
(1, NULL, 'Quarterly report', 'Active', 'Active', 'Dana', 'Board', '2026-10-01', '2026-12-31', '<p>Quarterly report for the board.</p>
<a href="http://www.example.com/board">Board site</a>
<a href="http://server/Attachment.aspx?accountID=1&documentID=1&attachmentID=1">report.pdf</a>
<a href="activity://7">Approval activity</a>
<a href="selrania://1/2">Review</a>'),
(2, 1, 'Budget review', 'In process', 'InProcess', 'Noa', 'Dana', '2026-10-02', '2026-11-15', '<p>Budget review of the quarter.</p>'),
(3, 1, 'Approval request', 'Pending approval', 'PendingApproval', 'Dana', 'Eli', '2026-10-03', NULL, '<p>Please approve the report.</p>'),
(4, 2, 'Budget figures', 'Draft', 'Draft', 'Noa', 'Noa', '2026-10-04', NULL, '<p>Figures of the budget.</p>'),
(5, NULL, 'Empty folder', 'Completed', 'Completed', 'Eli', 'Dana', '2026-10-05', NULL, '<p>Nothing here.</p>');

INSERT INTO document_fields (document_id, name, value) VALUES
(2, 'Region', 'North'),
(3, 'Region', 'South'),
(4, 'Region', 'East'),
(4, 'Cost', '1200');

INSERT INTO attachments (id, document_id, column_name, note, file_name, type, file_extension) VALUES
(1, 1, 'Report', 'Final version', 'report.pdf', 'File', 'pdf'),
(2, 1, 'Reference', 'Guidelines <draft> & notes', 'www.example.com/guidelines', 'Link', NULL);
