/*
 * Reads a sender, a recipient, an SMTP server address, a subject and a body from the console, then
 * sends one message through the ANSMTPLib component. Sender and recipient are asked for again
 * until they are non-empty. Server, subject and body are accepted even when empty. The run ends by
 * printing either a success line or the component's last error description.
 */
using System;
using ANSMTPLib;

namespace VBNETSendEmail
{
    class SendEmail
    {

        [STAThread]
        public static void Main(string[] args)
        {  
            string strFrom, strBody;
            string strRecipient = "";
            string strServerIP = "";
            string strSubject = "";

            OBJClass smtp;


            strFrom = "";
            strBody = "";

            Console.WriteLine("Welcome to ANSMTP Visual Basic.NET Sample");

            // Input is trimmed before the check, so a line of only spaces counts as empty and the
            // prompt repeats.
            while (strFrom == "")
            {
                Console.WriteLine("please input sender's email address");
                strFrom = Console.ReadLine().Trim();
            }
            while (strRecipient == "")
            {
                Console.WriteLine("Please input recipient's email address");
                strRecipient = Console.ReadLine().Trim();
            }

            Console.WriteLine("Please input your smtp server address");
            Console.WriteLine("If you don't have a smtp server, please press enter");
            Console.WriteLine("ANSMTP would send email via dns lookup");
            // An empty answer is passed on unchanged as ServerAddr; the prompt says the component
            // then sends via DNS lookup.
            strServerIP = Console.ReadLine().Trim();

            Console.WriteLine("Please input email subject");
            strSubject = Console.ReadLine().Trim();

            Console.WriteLine("Please input email body");
            strBody = Console.ReadLine().Trim();

            smtp = new ANSMTPLib.OBJClass();
            smtp.RegisterKey = "your license code";

            smtp.Reset();

            smtp.FromAddr = strFrom;
            smtp.Subject = strSubject;
            smtp.BodyText = strBody;
            smtp.ServerAddr = strServerIP;

            // The same address is passed as both of the first two arguments.
            smtp.AddRecipient(strRecipient, strRecipient, SMTP_ADDRTP.wRCPT);

            Console.WriteLine("From: {0}", strFrom);
            Console.WriteLine("To: {0}", strRecipient);
            Console.WriteLine("Server: {0}", strServerIP);
            Console.WriteLine("Subject: {0}", strSubject);

            Console.WriteLine("Start to send email to {0} ...", strRecipient);
            // Only a return value of 0 counts as success; any other value prints
            // GetLastErrDescription instead.
            if (smtp.SendMail() == 0)
            {
              
                Console.WriteLine("Sending email to {0} succeeded!", strRecipient);
            }
            else
            {
                Console.WriteLine(smtp.GetLastErrDescription());
            }

            smtp = null;
        }
    }
}
