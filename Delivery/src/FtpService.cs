/*
 * Uploads one file to an FTP folder, creating the folder first when a listing of it fails. Deliver
 * builds three FtpWebRequest objects, one each for the existence check, MakeDirectory and STOR,
 * because a request object carries a single operation; all three get the same credentials and
 * optional proxy. Failures are logged and rethrown as ExceptionDSL with a distinct code per stage:
 * 12301 for missing content, 12308 for the folder step and 12302 for the upload.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using DSLCommon;
using DSLCommon.Utilities;
using SellaRix;
using UtilsCryptography;

namespace Delivery
{
    public class FtpService
    {
        public void Deliver(FileData file, ConnectionSettings ftpSettings)
        {
            if (file != null && file.FileContent != null)
            {
                var proxySettings = ProxyConfiguration.GetProxyConfiguration();
                var url = string.Format("ftp://{0}/{1}/{2}", ftpSettings.Server, ftpSettings.FolderName, file.FileName);
                var folderUrl = string.Format("ftp://{0}/{1}/", ftpSettings.Server, ftpSettings.FolderName);
                var request = (FtpWebRequest)WebRequest.Create(url);
                var requestCreateDirectory = (FtpWebRequest)WebRequest.Create(folderUrl);
                var requestExists = (FtpWebRequest)WebRequest.Create(folderUrl);
                request.Credentials = new NetworkCredential(ftpSettings.User, ftpSettings.Password);
                requestCreateDirectory.Credentials = new NetworkCredential(ftpSettings.User, ftpSettings.Password);
                requestExists.Credentials = new NetworkCredential(ftpSettings.User, ftpSettings.Password);
                // The proxy password is stored encrypted and decrypted for each request; with no
                // proxy configuration the requests keep their default proxy setting.
                if (proxySettings != null)
                {
                    request.Proxy = new WebProxy(proxySettings.Server, proxySettings.Port);
                    request.Proxy.Credentials = new NetworkCredential(proxySettings.User, CryptoProvider.Decrypt(proxySettings.Password));
                    requestCreateDirectory.Proxy = new WebProxy(proxySettings.Server, proxySettings.Port);
                    requestCreateDirectory.Proxy.Credentials = new NetworkCredential(proxySettings.User, CryptoProvider.Decrypt(proxySettings.Password));
                    requestExists.Proxy = new WebProxy(proxySettings.Server, proxySettings.Port);
                    requestExists.Proxy.Credentials = new NetworkCredential(proxySettings.User, CryptoProvider.Decrypt(proxySettings.Password));
                }

                try
                {
                    // FTPDirectoryExists swallows its own errors and returns false, so any failed
                    // listing, whether the folder is missing or the login or network fails, leads
                    // to a MakeDirectory attempt; only that attempt's failure reaches this catch.
                    if (!FTPDirectoryExists(folderUrl, requestExists))
                    {
                        FTPCreateDirectory(folderUrl, requestCreateDirectory);
                    }
                }
                catch (Exception ex)
                {
                    DSLErrorHandler.WriteError(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12308").SaciMessage, "12308", ex);
                }
                
                try
                {
                    request.Method = "STOR";
                    var buffer = file.FileContent;
                    // ContentLength is set from the whole buffer before the stream opens.
                    // GetResponse then returns the server's reply to the upload, and an error
                    // reply throws into the 12302 catch.
                    request.ContentLength = buffer.Length;
                    using (var ftpStream = request.GetRequestStream())
                    {
                        ftpStream.Write(buffer, 0, buffer.Length);
                        ftpStream.Close();
                    }
                    var response = (FtpWebResponse)request.GetResponse();
                    response.Close();
                }
                catch (Exception ex)
                {
                    DSLErrorHandler.WriteError(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12302").SaciMessage, "12302", ex);
                }
            }
            else
            {
                // A null file or null content is rejected before any request is created.
                throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage, "12301", new Exception(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage));
            }
        }

        /// <summary>
        /// Sends MKD to the folder URL the request was created with; errors propagate unchanged to
        /// Deliver.
        /// </summary>
        private void FTPCreateDirectory(string directory, FtpWebRequest request)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                var response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Treats a successful LIST of the folder URL as proof the folder exists; the listing text
        /// is read to the end and discarded, and any exception is logged and reported as false.
        /// </summary>
        private bool FTPDirectoryExists(string directory, FtpWebRequest request)
        {
            bool exists = false;
            try
            {
                request.UseBinary = true;
                request.KeepAlive = true;
                request.UsePassive = true;
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                using (FtpWebResponse response = request.GetResponse() as FtpWebResponse)
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.ASCII);
                    reader.ReadToEnd();
                    reader.Close();
                    response.Close();
                    exists = true;
                }
            }
            catch (Exception ex)
            {
                DSLErrorHandler.WriteError(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return exists;
        }
    }
}
