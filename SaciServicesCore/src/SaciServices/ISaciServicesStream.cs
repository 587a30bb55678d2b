using System.IO;
using System.ServiceModel;

namespace SaciServices
{
    /// <summary>
    /// Server side definition. 
    /// When a ServiceContractAttribute is attached to an interface, it means the contract defined can be implemented by any type.
    /// The developer is required to apply an OperationContractAttribute to each method defined in the contract.
    /// Contract of the assembly Saci Services to get a file in Stream format who it`s provided by Web Services.
    /// </summary>
	[ServiceContract]
    public interface ISaciServicesStream
    {
        /// <summary>
        /// Recover a file by path to send by the stream.
        /// </summary>
        /// <param name="fileName">Path of the file.</param>
        /// <returns>File in a type Stream.</returns>
        [OperationContract]
        Stream GetStream(string fileName);
        /// <summary>
        /// Upload the file recovered.
        /// </summary>
        /// <param name="stream">File by stream to be saved on the current directory of the service.</param>
        /// <returns>Name of the saved file.</returns>
        [OperationContract]
        string UploadStream(Stream stream);
        /// <summary>
        /// Echo of the file
        /// </summary>
        /// <param name="stream">File to be send again.</param>
        /// <returns>File sent a second time.</returns>
        [OperationContract]
        Stream EchoStream(Stream stream);
        /// <summary>
        /// Invert the string returned.
        /// </summary>
        /// <returns>String path of the file but reversed.</returns>
        [OperationContract]
        Stream GetReversedStream();
    }
}
