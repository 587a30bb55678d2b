-- Esquema de una base de contenido de documentos de la empresa (documentos u otros)
CREATE TABLE Content (
    GuidDocument UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    Type NVARCHAR(50) NOT NULL,
    Body VARBINARY(MAX) NOT NULL,
    TimeStamp DATETIME NOT NULL DEFAULT GETDATE()
);
