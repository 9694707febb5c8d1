/*
 * Collects mail details from the console and sends one message through the ANSMTPLib mail object.
 * Main creates a JScript engine global scope and passes it to ConsoleMailScope.
 * SendInteractiveMail then imports namespaces into that scope, prompts for the sender, recipient,
 * optional server, subject and body, and copies them onto an OBJClass instance. The answers are
 * kept in static fields for the whole call.
 */
using System;
using ANSMTPLib;
using Microsoft.JScript;
using Microsoft.JScript.Vsa;

[System.Runtime.CompilerServices.CompilerGlobalScope]
public class ConsoleMailScope : GlobalScope
{
public static string sender;
public static string rcpt;
public static string server;
public static string subject;
public static string body;
public static OBJClass oSmtp;

public ConsoleMailScope(GlobalScope parent) : base(parent, parent.engine)
{
}

public object SendInteractiveMail()
{
  // Pushes this scope onto the engine so the imports below land in it. PopScriptObject at the end
  // undoes the push.
  engine.PushScriptObject(this);
  Import.JScriptImport("System", engine);
  Import.JScriptImport("ANSMTPLib", engine);
  sender = "";
  rcpt ="";
  server = "";
  subject = "";
  body = "";
  Console.WriteLine("Welcome to ANSMTP JScript.NET Sample");

  // Repeats until a non-blank line is entered. Trim makes whitespace-only input count as blank.
  while(sender=="")
  {
    Console.WriteLine("please input sender's email address");
    sender= Console.ReadLine().Trim();
  }

  while(rcpt=="")
  {
    Console.WriteLine("Please input recipient's email address");
    rcpt = Console.ReadLine().Trim();
  }

  Console.WriteLine("Please input your smtp server address");
  Console.WriteLine("If you don't have a smtp server, please press enter");
  Console.WriteLine("ANSMTP would send email via dns lookup");
  // An empty server is accepted. Per the prompt, the library then sends through DNS lookup.
  server = Console.ReadLine().Trim();

  Console.WriteLine("Please input email subject");
  subject = Console.ReadLine().Trim();

  Console.WriteLine("Please input email body");
  body = Console.ReadLine().Trim();

  oSmtp = new OBJClass();
  oSmtp.RegisterKey = "your license code";
  oSmtp.Reset();
  oSmtp.FromAddr = sender;
  oSmtp.Subject  = subject;
  oSmtp.BodyText = body;
  oSmtp.ServerAddr = server;
  // The recipient address also serves as its display name.
  oSmtp.AddRecipient(rcpt, rcpt, SMTP_ADDRTP.wRCPT);
  Console.WriteLine("From: {0}", sender);
  Console.WriteLine("To: {0}", rcpt);
  Console.WriteLine("Server: {0}", server);
  Console.WriteLine("Subject: {0}", subject);
  Console.WriteLine("Start to send email to {0} ...", rcpt);
  
  // A return of 0 means success. Any other value prints the library's last error description.
  if(oSmtp.SendMail()==0)
  {
	 Console.WriteLine("Sending email to {0} succeeded!", rcpt);
  }
  else
  {
  	Console.WriteLine(oSmtp.GetLastErrDescription());
  }
  oSmtp = null;
  engine.PopScriptObject();
  return null;
}
}

public class MailSenderLauncher
{
public static void Main(string[] args)
{
  // Builds the engine and its global scope with the three listed assemblies as references.
  GlobalScope scope = VsaEngine.CreateEngineAndGetGlobalScope(true, new string[] {
    "ANSMTPLib, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null",
    "mscorlib, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089",
    "System, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" });
  new ConsoleMailScope(scope).SendInteractiveMail();
}
}
