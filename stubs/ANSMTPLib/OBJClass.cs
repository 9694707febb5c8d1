// Stand-in for the outside ANSMTP SMTP component: only the members the two programs call, sending
// through System.Net.Mail on port 25, to ServerAddr or, when that is blank, to the recipient
// domain's mail exchange found by DNS.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using DnsClient;

namespace ANSMTPLib
{
    /// <summary>
    /// Only the first recipient's domain is looked up, taking the MX record with the lowest
    /// preference and falling back to the domain name itself when there is none; SendMail returns
    /// 0, or -1 with the innermost exception's message kept for GetLastErrDescription.
    /// </summary>
    public enum SMTP_ADDRTP
    {
        wRCPT = 0
    }

    public class OBJClass
    {
        private readonly List<MailAddress> recipients = new List<MailAddress>();
        private string lastError = "";

        public string RegisterKey { get; set; }
        public string FromAddr { get; set; }
        public string Subject { get; set; }
        public string BodyText { get; set; }
        public string ServerAddr { get; set; }

        public void Reset()
        {
            FromAddr = Subject = BodyText = ServerAddr = "";
            recipients.Clear();
            lastError = "";
        }

        public void AddRecipient(string name, string address, SMTP_ADDRTP type)
        {
            recipients.Add(new MailAddress(address, name));
        }

        public int SendMail()
        {
            try
            {
                string host = ServerAddr;
                if (string.IsNullOrWhiteSpace(host))
                {
                    host = recipients[0].Host;
                    var exchange = new LookupClient().Query(host, QueryType.MX).Answers.MxRecords()
                        .OrderBy(mx => mx.Preference).FirstOrDefault();
                    if (exchange != null)
                        host = exchange.Exchange.Value.TrimEnd('.');
                }
                using (var message = new MailMessage { From = new MailAddress(FromAddr), Subject = Subject, Body = BodyText })
                using (var client = new SmtpClient(host, 25))
                {
                    recipients.ForEach(message.To.Add);
                    client.Send(message);
                }
                return 0;
            }
            catch (Exception e)
            {
                lastError = e.GetBaseException().Message;
                return -1;
            }
        }

        public string GetLastErrDescription()
        {
            return lastError;
        }
    }
}
