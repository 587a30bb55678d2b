using Utilidades;

namespace ContabilidadBancos
{
    /// <summary>
    /// Consultas del sistema de contabilidad y bancos (sistema "CON" de InterfazVelrilorFormatos): el documento de Aplicativo
    /// </summary>
    public class ContabilidadBancosQuerys : Aplicativo
    {
        public ContabilidadBancosQuerys(Sql conexion) : base(conexion)
        {
        }
    }
}
