namespace DSLCommon
{
    /// <summary>
    /// Un codigo del catalogo de errores y su mensaje
    /// </summary>
    public class ErrorConfig
    {
        public string Code { get; set; }

        public string SaciMessage { get; set; }
    }
}
