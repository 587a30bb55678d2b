using System.ServiceModel;

namespace CFDStamp
{
    /// <summary>
    /// Servicio de timbrado fiscal con formato de documento
    /// </summary>
    [ServiceContract]
    public interface IStampServiceDocStyle
    {
        /// <summary>
        /// Aviso del servicio de sesiones: una sesion quedo relacionada con su empresa (ObSession)
        /// </summary>
        [OperationContract]
        void RelateSessionWorker();
    }
}
