/*
 * Runs each console program's Main with scripted standard-input lines, captures standard output,
 * and checks what a netDumbster SMTP server listening on port 25 received. xUnit builds a new
 * instance for every test, so each test starts its own server from the field initializer, and
 * Dispose frees the port for the next one.
 */
using System;
using System.IO;
using netDumbster.smtp;
using Xunit;

// One class, since the programs share the console and the SMTP server's port 25.
public class SendEmailTests : IDisposable
{
    private readonly SimpleSmtpServer server = SimpleSmtpServer.Start(25);

    public void Dispose()
    {
        server.Dispose();
    }

    /// <summary>
    /// Every line gets a trailing newline so the program's last ReadLine also gets an answer;
    /// Console stays redirected after the call.
    /// </summary>
    private static string Run(Action main, params string[] lines)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
        Console.SetOut(output);
        main();
        return output.ToString();
    }

    private static string RunSendEmail(params string[] lines)
    {
        return Run(() => VBNETSendEmail.SendEmail.Main(new string[0]), lines);
    }

    /// <summary>
    /// Requires exactly one delivered message and compares the body after trimming surrounding
    /// whitespace.
    /// </summary>
    private void AssertDelivered(string output)
    {
        var message = Assert.Single(server.ReceivedEmail);
        Assert.Equal("alice@example.com", message.FromAddress.Address);
        Assert.Equal("bob@localhost", Assert.Single(message.ToAddresses).Address);
        Assert.Equal("Hello", message.Headers["Subject"]);
        Assert.Equal("The body", message.MessageParts[0].BodyData.Trim());
        Assert.Contains("Sending email to bob@localhost succeeded!", output);
    }

    [Fact]
    public void SendEmailSendsTheTypedMessageToTheServer()
    {
        // Same as the next test except for a leading empty input line.
        AssertDelivered(RunSendEmail("", "alice@example.com", "bob@localhost", "localhost", "Hello", "The body"));
    }

    [Fact]
    public void SendEmailWithoutServerDeliversToTheRecipientDomain()
    {
        // With a blank server line, the stub looks up MX records for localhost and otherwise sends
        // to localhost itself.
        AssertDelivered(RunSendEmail("alice@example.com", "bob@localhost", "", "Hello", "The body"));
    }

    [Fact]
    public void SendEmailPrintsTheErrorWhenNoServerListens()
    {
        // With the server stopped, SendMail fails, and the program must print the refusal text
        // instead of the success line.
        server.Stop();
        string output = RunSendEmail("alice@example.com", "bob@localhost", "localhost", "Hello", "The body");
        Assert.Contains("Connection refused", output);
        Assert.DoesNotContain("succeeded", output);
    }

    [Fact]
    public void MailSenderLauncherSendsTheTypedMessageToTheServer()
    {
        // This program reads an empty line between the sender and recipient addresses.
        AssertDelivered(Run(() => MailSenderLauncher.Main(new string[0]), "alice@example.com", "", "bob@localhost", "localhost", "Hello", "The body"));
    }
}
