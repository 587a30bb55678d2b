/*
 * The forms of the accounting reports that have no schema configuration; each shows its file as
 * FrmDatosXml does.
 */
namespace ADD.SchemaDocs.AuxiliarCuentas
{
    public class FrmAuxCuenta : Generico.FrmDatosXml { }
}

namespace ADD.SchemaDocs.AuxiliarFolio
{
    public class FrmAuxFolios : Generico.FrmDatosXml { }
}

namespace ADD.SchemaDocs.EmisionPolizas
{
    public class FrmPoliza : Generico.FrmDatosXml { }
}

namespace ADD.SchemaDocs.Balanza
{
    public class BalanzaComprobacion : Generico.FrmDatosXml { }
}

namespace ADD.SchemaDocs.CatalogoCuentas
{
    public class CatalogoCuentas : Generico.FrmDatosXml { }
}
