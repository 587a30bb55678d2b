/*
 * Sends mail described by a MailDocument, optionally after adding files to it as base64
 * attachments. The two file overloads only build attachments and hand the document to
 * Deliver(MailDocument, true). That core method builds a System.Net.Mail message, then sends it
 * through SmtpClient asynchronously or through System.Web.Mail on a background task, as the
 * provHMIMail flag from MailConfigSettings.GetMailClient decides. Missing input gives ExceptionDSL
 * code 12301 and other unexpected errors 12303, while failures inside the asynchronous and HMI
 * sends are only logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Web.Mail;
using DSLCommon;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using SellaRix;
using Delivery.Utilities;
using UtilsCryptography;

namespace Delivery
{
	public class MailService
	{
		/// <summary>
		/// Prefix of the CDO configuration field names set on System.Web.Mail messages in the HMI
		/// branch of Deliver.
		/// </summary>
		private string PrefijoCD = "http://schemas.microsoft.com/cdo/configuration/";

		public void Deliver(DSLCommon.Utilities.FileData file, MailDocument mailDocument)
		{ 
			if (file != null && file.FileContent != null)
			{
				try
				{
					var buffer = file.FileContent;
					Atachment atachment = new Atachment();
					atachment.FileContentB64 = Convert.ToBase64String(buffer);
					atachment.FileName = file.FileName;
					// The attachment is appended to the caller's MailDocument, so it stays there
					// after this call returns or fails; a null mailDocument fails here and
					// surfaces as code 12303, not 12301.
					mailDocument.Atachments.Add(atachment);
					Deliver(mailDocument, true);
				}
				catch (Exception ex)
				{
					// An ExceptionDSL from the inner Deliver already carries its code and is
					// rethrown after logging; anything else is wrapped under code 12303.
					if(ex is ExceptionDSL)
					{ 
						Logger.Write(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");                
						throw ex;
					}
					else
					{ 
						Logger.Write(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
						throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12303").SaciMessage, "12303", ex);
					}
				}
			}
			else
			{
				throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage, "12301", new Exception(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage));
			}
		}

		public void Deliver(DSLCommon.Utilities.FileData[] files, MailDocument mailDocument)
		{
			try
			{
				// A null files array throws here and ends up as code 12303; an empty array sends
				// the message with only its existing attachments.
				foreach (DSLCommon.Utilities.FileData file in files)
				{
					if (file != null && file.FileContent != null)
					{
						var buffer = file.FileContent;
						Atachment atachment = new Atachment();
						atachment.FileContentB64 = Convert.ToBase64String(buffer);
						atachment.FileName = file.FileName;
						mailDocument.Atachments.Add(atachment);
					}
					else
					{
						// A null entry aborts the whole send with code 12301, but attachments
						// added for earlier entries remain on mailDocument.
						throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage, "12301", new Exception(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage));
					}
				}
				Deliver(mailDocument, true);
			}
			catch (Exception ex)
			{
				if (ex is ExceptionDSL)
				{
					Logger.Write(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
					throw ex;
				}
				else
				{
					Logger.Write(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
					throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12303").SaciMessage, "12303", ex);
				}
			}
		}

		/// <summary>
		/// Sending email with MailDocument as input
		/// </summary>
		public void Deliver(MailDocument mailDocument, Boolean SendAsync)
		{ 
			Boolean provHMIMail = false;
			if (mailDocument != null && mailDocument.MailConfig != null)
			{
				ConnectionSettings proxySettings = ProxyConfiguration.GetProxyConfiguration();
				try
				{
					// ServicePointManager is static, so this callback applies to every later TLS
					// connection in the process; it accepts a server certificate only when there
					// are no policy errors.
					ServicePointManager.ServerCertificateValidationCallback = delegate(Object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
					{
						return sslPolicyErrors == SslPolicyErrors.None;
					};

					MailConfigSettings GetMail = new MailConfigSettings();
					// GetMailClient also sets provHMIMail through the ref argument, which picks
					// the send branch below.
					SmtpClient SmtpMail = GetMail.GetMailClient(mailDocument.MailConfig, ref provHMIMail);
					System.Net.Mail.MailMessage oMail = new System.Net.Mail.MailMessage();
					oMail.Subject = mailDocument.Title;
					oMail.Body = mailDocument.Body;
					oMail.IsBodyHtml = mailDocument.IsBodyHtml;
					oMail.From = new MailAddress(mailDocument.From, mailDocument.From);
					// To is a semicolon-separated list, and empty or whitespace entries are
					// skipped, e.g. "A;;B" adds two recipients.
					foreach (String toMail in mailDocument.To.Split(';'))
					{
						if (!string.IsNullOrWhiteSpace(toMail))
						{
							oMail.To.Add(new MailAddress(toMail));
						}
					}
					if (!string.IsNullOrEmpty(mailDocument.Bcc))
					{
						oMail.Bcc.Add(mailDocument.Bcc);
					}
					if (!string.IsNullOrEmpty(mailDocument.Cc))
					{
						oMail.CC.Add(mailDocument.Cc);
					}
					foreach (Atachment atachment in mailDocument.Atachments)
					{
						Byte[] buffer = Convert.FromBase64String(atachment.FileContentB64);
						oMail.Attachments.Add(
							new System.Net.Mail.Attachment(ReadBytesToStream(buffer), atachment.FileName)
						);
					}
					// The cast assumes the client holds a NetworkCredential; an empty password
					// stops the send with code 12310 before anything goes out.
					NetworkCredential networkCredential = (NetworkCredential)SmtpMail.Credentials;
					if (networkCredential.Password == "")
					{
						throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12310").SaciMessage, "12310", new Exception(DSLErrorHandler.DSLErrorConvert("12310").SaciMessage));
					}

					// Si el dispositivo de entrega es el certificado HMI el mensaje se crea con la libreria System.Web.Mail
					if (!provHMIMail)
					{
						if (SendAsync)
						{
							// SendAsync returns at once; SendEmailCompleted uses the host : from :
							// to state string to tag its log lines and then disposes the client.
							SmtpMail.SendCompleted += new SendCompletedEventHandler(
								SendEmailCompleted
							);
							SmtpMail.SendAsync(oMail, SmtpMail.Host + " : " + mailDocument.From + " : " + mailDocument.To);
						}
						else
						{
							SmtpMail.Send(oMail);
						}
					}
					else
					{
						System.Web.Mail.MailMessage oMsg = new System.Web.Mail.MailMessage();
						List<string> attachFiles = new List<string>();
						// System.Web.Mail attaches files by path, so each attachment is written to
						// a temporary file whose path is kept for deletion after sending.
						foreach (Atachment atachment in mailDocument.Atachments)
						{
							// create a temp file
							string attachPath = GetAttachmentPath(atachment.FileName);
							attachFiles.Add(attachPath);
							File.WriteAllBytes(attachPath, Convert.FromBase64String(atachment.FileContentB64));
							oMsg.Attachments.Add(new MailAttachment(attachPath));
						}

						oMsg.Fields.Add(PrefijoCD + "smtpserver", SmtpMail.Host);
						oMsg.Fields.Add(PrefijoCD + "smtpserverport", SmtpMail.Port);
						oMsg.Fields.Add(PrefijoCD + "smtpusessl", SmtpMail.EnableSsl);
						oMsg.Fields.Add(PrefijoCD + "sendusername", networkCredential.UserName);
						oMsg.Fields.Add(PrefijoCD + "sendpassword", networkCredential.Password);
						oMsg.Fields.Add(PrefijoCD + "smtpconnectiontimeout", 1000);
						oMsg.Fields.Add(PrefijoCD + "sendusing", 2); //2 = cdoSendUsingPort
						oMsg.Fields.Add(PrefijoCD + "smtpauthenticate", 1);

						oMsg.From = mailDocument.From;
						oMsg.To = oMail.To.ToString();
						oMsg.Subject = oMail.Subject;
						if (mailDocument.IsBodyHtml) { oMsg.BodyFormat = MailFormat.Html; }
						oMsg.Body = oMail.Body;
						// oMsg keeps only strings and numbers taken from these objects, so both
						// can be disposed before the task runs.
						oMail.Dispose();
						SmtpMail.Dispose();

						// The finally block deletes each temporary file and its GUID folder
						// whether or not the send succeeds.
						Task messageTask = new Task(() =>
						{
							try
							{
								System.Web.Mail.SmtpMail.Send(oMsg);
							}
							finally
							{
								foreach (var file in attachFiles)
								{
									File.Delete(file);
									Directory.Delete(Path.GetDirectoryName(file));
								}
							}
						});
						
						messageTask.Start();
						// Handle any exceptions that occured during task execution.
						messageTask.ContinueWith(t =>
						{
							foreach (Exception e in t.Exception.Flatten().InnerExceptions)
							{
								Logger.Write(e.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
							}
						}, TaskContinuationOptions.OnlyOnFaulted);
					}
				}
				catch (Exception ex)
				{
					if (ex is ExceptionDSL)
					{
						Logger.Write(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
						throw ex;
					}
					else
					{
						Logger.Write(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
						throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12303").SaciMessage, "12303", ex);
					}
				}
			}
			else
			{
				throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage, "12301", new Exception(DSLErrorHandler.DSLErrorConvert("12301").SaciMessage));
			}
		}

		/// <summary>
		/// Applies the same rule as the inline callback in Deliver: a certificate is accepted only
		/// with no SSL policy errors.
		/// </summary>
		public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		/// Logs a cancellation with the message for code 12304, logs the error and its inner
		/// message under separate categories, then disposes the SmtpClient that raised the event.
		/// </summary>
		private void SendEmailCompleted(object sender, AsyncCompletedEventArgs e)
		{
			string userState = e.UserState.ToString();
			if (e.Cancelled)
			{
				Logger.Write("Proveedor: " + userState + " | " + DSLErrorHandler.DSLErrorConvert("12304").SaciMessage, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
			}
			if (e.Error != null)
			{
				Logger.Write("Proveedor: " + userState + " | " + e.Error.ToString(), "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMail");
				if (e.Error.InnerException != null)
				{
					Logger.Write("Proveedor: " + userState + " | " + e.Error.InnerException.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "DeliverMailInner");
				}
			}
			(sender as System.Net.Mail.SmtpClient).Dispose();
		}

		private static Stream ReadBytesToStream(byte[] input) { return new MemoryStream(input); }

		/// <summary>
		/// Builds a path for fileName inside a new GUID-named folder under the application base
		/// directory, e.g. "a.xml" gives BaseDirectory\&lt;guid&gt;\a.xml. GetFullPath resolves
		/// ".." parts and rooted names first, so a name landing outside the folder fails the
		/// StartsWith test, and the trailing separator stops a sibling folder sharing the GUID
		/// prefix from passing. An empty name resolves to the folder itself and fails the length
		/// test. The folder is created only after both checks pass.
		/// </summary>
		private static string GetAttachmentPath(string fileName)
		{
			// cada adjunto en su propia carpeta, para que su nombre no choque con los archivos de la aplicacion ni con otros envios
			string baseDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Guid.NewGuid().ToString()));
			if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDirectory += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(Path.Combine(baseDirectory, fileName));
			if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseDirectory.Length)
			{
				throw new ArgumentException("Invalid attachment file name.", "fileName");
			}
			Directory.CreateDirectory(baseDirectory);
			return fullPath;
		}
	}
}
