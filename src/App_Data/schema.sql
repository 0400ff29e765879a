-- The documents that the views show: their sub items (parent_id), fields and attachments.
DROP TABLE IF EXISTS attachments, document_fields, documents;

CREATE TABLE documents (
    id bigint PRIMARY KEY,
    parent_id bigint REFERENCES documents (id),
    subject text NOT NULL,
    status text NOT NULL,
    special_status text NOT NULL, -- a StatusEnum name
    sender text,
    recipient text,
    created_date date,
    due_date date,
    preview text NOT NULL DEFAULT '' -- HTML
);

CREATE TABLE document_fields (
    document_id bigint NOT NULL REFERENCES documents (id),
    name text NOT NULL,
    value text,
    PRIMARY KEY (document_id, name)
);

CREATE TABLE attachments (
    id bigint PRIMARY KEY,
    document_id bigint NOT NULL REFERENCES documents (id),
    column_name text,
    note text,
    file_name text NOT NULL, -- a link's address for a link
    type text,
    file_extension text -- empty for a link
);
