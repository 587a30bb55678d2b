namespace DSLCommon
{
    public static class Util
    {
        /// <summary>
        /// Valor de una configuracion del administrador (DBServerName, DBUserName, DBPassword del appSettings).
        /// Se guardan en claro, las mismas llaves que las reglas de negocio (015) leen sin cambio: se devuelve tal cual.
        /// </summary>
        public static string DecodeValue(string value)
        {
            return value;
        }
    }
}
