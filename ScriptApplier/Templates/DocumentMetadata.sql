-- Esquema de una base de metadatos de documentos de la empresa (documentos u otros)
CREATE TABLE Metadata (
    GuidDocument UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    Type NVARCHAR(50) NOT NULL,
    Hash NVARCHAR(128) NULL,
    Metadata XML NOT NULL,
    TimeStamp DATETIME NOT NULL DEFAULT GETDATE()
);
