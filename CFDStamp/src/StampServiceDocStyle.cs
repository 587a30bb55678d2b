namespace CFDStamp
{
    public class StampServiceDocStyle : IStampServiceDocStyle
    {
        /// <summary>
        /// El timbrado lee la empresa de la sesion al timbrar: no guarda relacion previa de sesiones
        /// </summary>
        public void RelateSessionWorker()
        {
        }
    }
}
