namespace DSLCommon.semaphore
{
    /// <summary>
    /// Procesos de una empresa con semaforo en ProviderDictionary
    /// </summary>
    public enum ProviderProcess
    {
        RESTORESQL,
        PROCESSSR,
        PROCESSFINISHED,
        SQLStorageFinishActiveRestore,
        SQLStorageFinishRestore,
        RestoreProccess_Metadata,
        RestoreProccess_FileSystem,
        RestoreProccess_PostgreSQLFileSysteml
    }
}
