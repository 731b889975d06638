using System;
using System.Collections.Generic;

using System.Diagnostics;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Static helpers that pick an SMS provider and map preference fields onto that provider's
    /// SendSMS arguments.
    /// </summary>
    public static class SMSGateway
    {
        public static Dictionary<string, DateTime> lastSMS = new Dictionary<string, DateTime>();

        /// <summary>
        /// This method returns a handle to a SMS Gateway class that derives from ISMSGateway interface.
        /// </summary>
        /// <param name="p">Preferences object</param>
        /// <returns>ISMSGateway object</returns>
        public static ISMSGateway ConstructGateway(Preferences p)
        {
            // smsProvider values 1 to 4 select Clickatell, BudgetSMS, Twilio and MessageBird; any
            // other value, including 0, falls back to BudgetSMS.
            if (p.smsProvider == 1)
            {
                return new SMSG_Clickatell();
            }
            else if (p.smsProvider == 2)
            {
                return new SMSG_BudgetSMS();
            }
            else if (p.smsProvider == 3)
            {
                return new SMSG_Twilio();
            }
            else if (p.smsProvider == 4)
            {
                return new SMSG_MessageBird();
            }
            else
            {
                return new SMSG_BudgetSMS();
            }

        }

        /// <summary>
        /// This method helps send messages using the gateway object
        /// </summary>
        /// <param name="smsg">ISMSGateway object</param>
        /// <param name="p">Preferences object</param>
        /// <param name="smsmsg">SMS message to send</param>
        public static bool SendSMS(ISMSGateway smsg, Preferences p, string smsmsg)
        {
            // Sends to the recipient stored in preferences. If that value is empty, the overload
            // returns false without contacting any provider.
            return SMSGateway.SendSMS(smsg, p, smsmsg, p.smsTo);
        }

        /// <summary>
        /// This method helps send messages to a different recipient number
        /// </summary>
        /// <param name="smsg">ISMSGateway object</param>
        /// <param name="p">Preferences object</param>
        /// <param name="smsmsg">SMS message to send</param>
        /// <param name="_smsTo">The recipient number</param>
        public static bool SendSMS(ISMSGateway smsg, Preferences p, string smsmsg, string _smsTo)
        {
            // Stays false unless the provider call returns true. Exceptions from the provider are
            // caught below, so callers only ever see false on failure.
            bool b = false;
            if (String.IsNullOrEmpty(_smsTo))
            {
                //No number specified. Hence cannot send SMS.
                return false;    
            }

            try
            {
                // The proxy is used only when both the general proxy switch and the SMS-specific
                // switch are on.
                if ((p.useProxy == true) && (p.useProxyForSMS == true))
                {
                    Trace.WriteLine("SMS being sent via Proxy");
                    ProxySettings ps = Preferences.GetProxySettings(p);
                    // Only provider 1 receives a decrypted password and the API ID. Other
                    // providers receive smsRes2 and smsRes1 in those argument positions instead.
                    if (p.smsProvider == 1)
                    {
                        string pass = String.Empty;
                        if (!string.IsNullOrEmpty(p.smsPass))
                        {
                            // Decryption runs under the UI culture, which is swapped back when the
                            // using block ends. An empty stored password is passed on as an empty
                            // string and is never decrypted.
                            using (SwapCulture sc = SwapCulture.Swap(p.uiCulture))
                            {
                                pass = EncDec.decrypt(p.smsPass, "SiteMonitoring");
                            }
                        }
                        b = smsg.SendSMS(p.smsUser, pass, p.smsAPIID, _smsTo, smsmsg, ps);
                    }
                    else
                    {
                        b = smsg.SendSMS(p.smsUser, p.smsRes2, p.smsRes1, _smsTo, smsmsg, ps);
                    }
                    return b;
                }
                else
                {
                    //No proxy. Send Directly
                    if (p.smsProvider == 1)
                    {
                        string pass = String.Empty;
                        if (!string.IsNullOrEmpty(p.smsPass))
                        {
                            using (SwapCulture sc = SwapCulture.Swap(p.uiCulture))
                            {
                                pass = EncDec.decrypt(p.smsPass, "SiteMonitoring");
                            }
                        }
                        b = smsg.SendSMS(p.smsUser, pass, p.smsAPIID, _smsTo, smsmsg);
                    }
                    else
                    {
                        b = smsg.SendSMS(p.smsUser, p.smsRes2, p.smsRes1, _smsTo, smsmsg);
                    }
                }
            }
            catch
            {
            }
            return b;
        }

    }
}
