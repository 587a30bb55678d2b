using System.ServiceModel;

namespace SaciReferences.FiscalDocStyleService
{
    /// <summary>
    /// Proxy del servicio de timbrado fiscal (CFDStamp.IStampServiceDocStyle)
    /// </summary>
    [ServiceContract]
    public interface IStampServiceDocStyle
    {
        [OperationContract]
        void RelateSessionWorker();
    }

    public class StampServiceDocStyleClient : ClientBase<IStampServiceDocStyle>, IStampServiceDocStyle
    {
        public void RelateSessionWorker()
        {
            Channel.RelateSessionWorker();
        }
    }
}
