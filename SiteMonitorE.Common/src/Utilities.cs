/*
 * Static helpers: sending mail through an SMTP host given as host or host:port, checking an
 * address, reading DataRow cells with fallbacks, and forwarding update checks. The throwing
 * SendEmail overloads call the errorMsg overloads. Those build the message, get the client from
 * SMTPWithPort and send, turning any failure into false plus a traced message.
 */
using System;
using System.Linq;
using System.Data;
using System.ServiceModel;
using System.Web;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using System.Diagnostics;

namespace SiteMonitorE.Common
{
    public class Utilities
    {
        public static string constDS = "<urllist />";

        /// <summary>
        /// Because this is a const, its value is compiled into every assembly that reads it, and
        /// those callers must be rebuilt when it changes.
        /// </summary>
        public const double Version = 4.03;

        /// <summary>
        /// Copied once, when this class is initialised. Later assignments to the CheckUpdates field
        /// are not seen here.
        /// </summary>
        public static string url_checkversionS = SiteMonitorE.Common.CheckUpdates.url_checkversionS;

        /// <summary>
        /// Forwards to CheckUpdates.CheckUpdate, drops the newer version it reports through its out
        /// parameter, and returns only its nullable result.
        /// </summary>
        public static bool? CheckUpdates(double version, string url, bool unlocked)
        {
            double newVersion;
            return SiteMonitorE.Common.CheckUpdates.CheckUpdate(version, url, unlocked, out newVersion);
        }

        /// <summary>
        /// Same as the overload with errorMsg, but throws when sending fails.
        /// </summary>
        public static void SendEmail(string msg, string smtp, string to, string from, string subject)
        {
            string errorMsg;
            // Only the message text is kept; the original exception type and stack are lost.
            if (!SendEmail(msg, smtp, to, from, subject, out errorMsg))
                throw new Exception(errorMsg);
        }

        /// <summary>
        /// Logs in with user and password, without SSL; throws when sending fails.
        /// </summary>
        public static void SendEmail(string msg, string smtp, string to, string from, string user, string password, string subject)
        {
            string errorMsg;
            if (!SendEmail(msg, smtp, to, from, user, password, subject, false, out errorMsg))
                throw new Exception(errorMsg);
        }

        
        
        /// <summary>
        /// Sends without credentials (Mono's SmtpClient has no default credentials) and never
        /// throws: any failure is traced, its message goes to errorMsg and false is returned.
        /// </summary>
        public static bool SendEmail(string msg, string smtp, string to, string from, string subject, out string errorMsg)
        {
            // Set first so that the out parameter is empty on success.
            errorMsg = String.Empty;
            try
            {
                MailMessage email = new MailMessage();                
                email.From = new MailAddress(from);

                // to could be a single address or
                // multiple to addresses joined with ;

                if (to.IndexOf(';') >= 0)
                {
                    // For example, 'one; two;' splits into 'one' and ' two', which is trimmed to
                    // 'two', and the empty trailing entry is dropped.
                    string[] tos = to.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string s in tos)
                        email.To.Add(s.Trim());
                }
                else
                {
                    email.To.Add(to.Trim());
                }


                // A null or empty subject is replaced with the default text.
                if (String.IsNullOrEmpty(subject))
                    subject = "Email from SMonitor";

                email.Subject = subject;
                email.Body = msg;

                // The using blocks dispose the client and then the message after Send, whether
                // Send returns or throws.
                using (email)
                using (SmtpClient smtpClient = SMTPWithPort(smtp))
                    smtpClient.Send(email);
            }
            catch (Exception ex)
            {
                // Catches failures from anywhere in the try, including a malformed from or to
                // address, not only failures from Send.
                System.Diagnostics.Trace.WriteLine("SendEmail Error : " + ex.Message);
                errorMsg = ex.Message;
                return false;
            }

            return true;
        }


        public static bool SendEmail(string msg, string smtp, string to, string from, string user, string password, string subject,bool useSSL,out string errorMsg)
        {
            errorMsg = String.Empty;
            try
            {
                MailMessage email = new MailMessage();
                email.From = new MailAddress(from);

                // to could be a single address or
                // multiple to addresses joined with ;

                if (to.IndexOf(';') >= 0)
                {
                    string[] tos = to.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string s in tos)
                        email.To.Add(s.Trim());
                }
                else
                {
                    email.To.Add(to.Trim());
                }


                if (String.IsNullOrEmpty(subject))
                    subject = "Email from SMonitor";

                email.Subject = subject;
                email.Body = msg;

                using (email)
                using (SmtpClient smtpClient = SMTPWithPort(smtp))
                {
                    // Credentials and the SSL flag must be set on the client before Send uses
                    // them.
                    smtpClient.Credentials = new System.Net.NetworkCredential(user, password);
                    smtpClient.EnableSsl = useSSL;

                    smtpClient.Send(email);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("SendEmail Error : " + ex.Message);
                errorMsg = ex.Message;
                return false;
            }

            return true;
        }

        public static bool IsValidEmail(string email)
        {
            try
            {
                string test = email;
                // Only the first entry of a list is checked, and ';' is tried before ','. So
                // 'good;bad' returns true. A null input throws inside the try and returns false.
                if (email.IndexOf(';') >= 0)
                {
                    test = test.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
                }
                else if (email.IndexOf(',') >= 0)
                {
                    test = test.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0];
                }

                // Validity depends only on whether MailAddress accepts the text; the object itself
                // is discarded.
                MailAddress m = new MailAddress(test);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static SmtpClient SMTPWithPort(string smtp)
        {
            string _smtp;
            int _port;

            // A split happens only when the colon sits after index 1: 'smtp.host:587' gives host
            // 'smtp.host' and port 587. With no colon, or a colon at index 0 or 1, the whole
            // string becomes the host with the default port.
            int offset = smtp.IndexOf(':');
            if (offset > 1)
            {
                _smtp = smtp.Substring(0, offset).Trim(new char[] { ' ', ':' });
                // If the port text is not a number, TryParse leaves _port at 0, and that value is
                // passed on to SmtpClient.
                int.TryParse(smtp.Substring(offset + 1), out _port);

                return new SmtpClient(_smtp, _port);                
            }
            else
            {
                return new SmtpClient(smtp);
            }
        }

        

      

        /// <summary>
        /// DBNull, a missing column, or a value Convert.ToBoolean cannot convert all give false.
        /// </summary>
        public static bool _readBooleanDR(DataRow dr, string column)
        {
            try
            {
                if (dr[column] == DBNull.Value)
                    return false;

                return Convert.ToBoolean(dr[column]);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same as _readBooleanDR, but DBNull, a missing column and an unconvertible value all fall
        /// back to true.
        /// </summary>
        public static bool _readBooleanDRNeg(DataRow dr, string column)
        {
            try
            {
                if (dr[column] == DBNull.Value)
                    return true;

                return Convert.ToBoolean(dr[column]);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the cell's ToString, or an empty string for DBNull, a missing column or any
        /// failure.
        /// </summary>
        public static string _readStringDR(DataRow dr, string column)
        {
            try
            {
                if (dr[column] == DBNull.Value)
                    return string.Empty;

                return dr[column].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

       
       
    }
}
