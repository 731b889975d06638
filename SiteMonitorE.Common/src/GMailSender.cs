/*
 * Sends a plain-text email through Gmail's SMTP server, using the sender's own address and
 * password as the login. SendEmail2 does all the work and reports failure as a false result plus
 * an error message instead of throwing. The SendEmail overload with an out parameter just forwards
 * to it. The shorter SendEmail turns a false result into an Exception carrying that message. No
 * state is kept between calls.
 */
using System;
using System.Net.Mail;
using System.Net;
using System.Diagnostics;

namespace SiteMonitorE.Common
{
    public class GMailSender
    {
        public GMailSender()
        {
        }

        /// <summary>
        /// Throws when sending fails.
        /// </summary>
        public static void SendEmail(string pGmailEmail, string pGmailPassword, string pTo, string pSubject, string pBody)
        {
            // Any failure inside SendEmail2, such as a bad address or rejected login, reaches the
            // caller as a plain Exception whose Message is the original error text.
            string errorMsg;
            if (!SendEmail2(pGmailEmail, pGmailPassword, pTo, pSubject, pBody, out errorMsg))
                throw new Exception(errorMsg);
        }

        public static bool SendEmail(string pGmailEmail, string pGmailPassword, string pTo, string pSubject, string pBody, out string errorMsg)
        {
            return SendEmail2(pGmailEmail, pGmailPassword, pTo, pSubject, pBody, out errorMsg);
        }

        public static bool SendEmail2(string pGmailEmail, string pGmailPassword, string pTo, string pSubject, string pBody, out string errorMsg)
        {
            errorMsg = String.Empty;

            try
            {
                Trace.WriteLine("Gmail: Start Sending Email Process");
                // Port 587 with EnableSsl starts TLS on the connection before the credentials are
                // sent.
                SmtpClient gMailClient = new SmtpClient("smtp.gmail.com");
                gMailClient.Port = 587;
                gMailClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                gMailClient.UseDefaultCredentials = false;
                NetworkCredential smtpUserInfo = new NetworkCredential(pGmailEmail, pGmailPassword);
                gMailClient.Credentials = smtpUserInfo;
                gMailClient.EnableSsl = true;

                MailMessage gMailMessage = new MailMessage();
                gMailMessage.From = new MailAddress(pGmailEmail);

                if (pTo.IndexOf(';') >= 0)
                {
                    foreach (string to in pTo.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        gMailMessage.To.Add(to.Trim());
                    }
                }
                else
                {
                    gMailMessage.To.Add(pTo.Trim());
                }
                gMailMessage.Subject = pSubject;
                gMailMessage.Body = pBody;
                gMailMessage.IsBodyHtml = false;
                using (gMailClient)
                using (gMailMessage)
                    gMailClient.Send(gMailMessage);

                Trace.WriteLine("Gmail: Email completed");

                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Gmail: ERROR " + e.Message);
                errorMsg = e.Message;
                return false;
            }
        }
    }
}
