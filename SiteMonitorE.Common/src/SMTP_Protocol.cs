/*
 * Checks an SMTP or SMTPS server named in the check URL. It opens a TCP connection, wraps it in
 * TLS for SMTPS, sends one EHLO and makes a single read of up to 1024 characters. It times the
 * whole exchange and reports OK, NoMatch or Failed, according to whether the optional Match text
 * appears in what was read. URLs with any other scheme are returned as None with default return
 * parameters.
 */
using System;
using System.Net.Sockets;
using System.Data;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace SiteMonitorE.Common
{
    public class SMTP_Protocol : ProtocolCheck
    {
        public SMTP_Protocol()
        {
            _identifier = new string[] { "SMTPS", "SMTP" };
        }

        public override WebCheckResult Check(CheckParameters checkParams, out ReturnParameters retParams)
        {
            if (checkParams.URL.StartsWith("SMTP://", StringComparison.InvariantCultureIgnoreCase) ||
                checkParams.URL.StartsWith("SMTPS://", StringComparison.InvariantCultureIgnoreCase))
            {
                int textIndex = checkParams.URL.IndexOf("//");
                string URL = checkParams.URL.Substring(textIndex + 2);
                string server = null;
                string port = null;
                int portIndex = URL.IndexOf(':');
                // A colon at index 0 or no colon falls to the else branch. Without a port, 25 is
                // used for both SMTP and SMTPS. Any text after the colon must parse as an integer,
                // or Connect's argument throws and the check reports Failed.
                if (portIndex > 0)
                {
                    server = URL.Substring(0, portIndex);
                    port = URL.Substring(portIndex + 1);
                }
                else
                {
                    server = URL;
                    port = "25";
                }

                char[] readBuffer = new char[1024];
                int nBytes = 0;
                // Timing starts before Connect, so the reported time covers the connection, any
                // TLS handshake, EHLO and the read.
                DateTime startTime = DateTime.Now;
                try
                {
                    using (TcpClient tcpc = new TcpClient())
                    {
                        tcpc.Connect(server, Int32.Parse(port));
                        if (checkParams.URL.StartsWith("SMTPS://", StringComparison.InvariantCultureIgnoreCase))
                        {
                            using (NetworkStream networkStream = tcpc.GetStream())
                            {
                                using (SslStream sslStream = new SslStream(networkStream))
                                {
                                    // The server name must match the name on the server certificate.
                                    sslStream.AuthenticateAsClient(server);

                                    using (StreamWriter writeStream = new StreamWriter(sslStream))
                                    {
                                        using (StreamReader readStream = new StreamReader(sslStream))
                                        {
                                            writeStream.WriteLine("EHLO " + server);
                                            writeStream.Flush();
                                            // A single Read returns whatever has arrived, up to
                                            // 1024 characters. SMTP servers send their 220
                                            // greeting on connect, so this may hold the greeting,
                                            // the EHLO reply, or parts of both.
                                            nBytes = readStream.Read(readBuffer, 0, readBuffer.Length);

                                            System.Diagnostics.Trace.WriteLine("Using the SMTP Secure Protocol");
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            using (NetworkStream stream = tcpc.GetStream())
                            {
                                using (StreamWriter writeStream = new StreamWriter(stream))
                                {
                                    using (StreamReader readStream = new StreamReader(stream))
                                    {
                                        writeStream.WriteLine("EHLO " + server);
                                        writeStream.Flush();
                                        nBytes = readStream.Read(readBuffer, 0, readBuffer.Length);
                                        System.Diagnostics.Trace.WriteLine("Using the SMTP Protocol");
                                    }
                                }
                            }
                        }
                    }

                    // Elapsed time is taken after all streams and the client are disposed.
                    TimeSpan ts = DateTime.Now - startTime;
                    string respString = null;
                    if (nBytes > 0)
                    {
                        respString = new string(readBuffer, 0, nBytes);
                        System.Diagnostics.Trace.WriteLine("Response string: " + respString);
                    }
                    else
                    {
                        respString = String.Empty;
                    }

                    retParams = new ReturnParameters(ts, respString, 0);

                    // With no Match text, any completed exchange counts as OK, even if nothing was
                    // read.
                    if (String.IsNullOrEmpty(checkParams.Match))
                    {
                        System.Diagnostics.Trace.WriteLine("OK. No resposne expected to match.");
                        return WebCheckResult.OK;
                    }
                    else
                    {
                        if (nBytes > 0)
                        {
                            string pattern = checkParams.Match;
                            retParams = new ReturnParameters(ts, respString, 0);
                            // Match text holds the literal escapes \r and \n. They are turned into
                            // real CR and LF so a pattern such as "250-SIZE\r\n" can match raw
                            // server output.
                            string workString = pattern.Replace(@"\r", "\r").Replace(@"\n", "\n");

                            //Test for just one expected output line
                            if (respString == workString)
                            {
                                return WebCheckResult.OK;
                            }

                            //Test whether the expected result is a subset of an SMTP multi-line response
                            if (respString.IndexOf(workString) >= 0)
                            {
                                return WebCheckResult.OK;
                            }

                            return WebCheckResult.NoMatch;
                        }
                        else
                        {
                            // An empty read cannot satisfy a non-empty Match.
                            return WebCheckResult.NoMatch;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception reports Failed, with the time spent so far and an empty
                    // response. This includes DNS and connect errors, TLS authentication failure
                    // and a bad port.
                    retParams = new ReturnParameters(DateTime.Now - startTime, String.Empty, 0);
                    System.Diagnostics.Trace.WriteLine("Something failed: " + ex.Message);
                    return WebCheckResult.Failed;
                }

            }
            else
            {
                // Non-SMTP URLs are left to other checks, and None tells the caller this check did
                // not apply.
                retParams = new ReturnParameters();
                return WebCheckResult.None;
            }
        }
    }
}
