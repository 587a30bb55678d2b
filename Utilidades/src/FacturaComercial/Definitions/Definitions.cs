namespace FacturaComercial.Definitions
{
    public static class Definitions
    {
        //Llave de InterfazVelrilorFormatos.fDesEncriptar (contraseña de ServidorBDDComercial); sin la llave real
        public const int LKey = 0;

        public static string[] LLAVESENCABEZADO = new string[] { "MGW10008" };
    }
}
