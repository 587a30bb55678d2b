namespace DSLCommon.Interface
{
    /// <summary>
    /// Un comprobante del almacen
    /// </summary>
    public interface IDocumentBase
    {
    }
}
