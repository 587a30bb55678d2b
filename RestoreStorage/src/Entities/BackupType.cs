/*
 * Enumerates the two backup kinds: Database, value 0, and FileSystem, 1.
 */
namespace RestoreStorage.Entities
{
    public enum BackupType
    {
        Database,
        FileSystem
    }
}
