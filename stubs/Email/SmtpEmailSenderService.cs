// Stand-in for the maker's shared library Sellerix.Email: sends mail through the configured SMTP server.
using System.Net;
using System.Net.Mail;
using Sellerix.Email.Services.Interfaces;

namespace Sellerix.Email.Services;

public class SmtpEmailSenderService : IEmailSenderService
{
    public async Task SendWithAttachmentAsync(string from, string to, string subject, string body, bool isBodyHtml,
        (string FileName, byte[] Content, string ContentType) attachmentFiles,
        CancellationToken cancellationToken, SmtpSettings settings)
    {
        using var message = new MailMessage(from, to, subject, body) { IsBodyHtml = isBodyHtml };
        message.Attachments.Add(new Attachment(new MemoryStream(attachmentFiles.Content), attachmentFiles.FileName,
            attachmentFiles.ContentType));
        using var client = new SmtpClient(settings.EmailHost, settings.EmailPort);
        if (!string.IsNullOrEmpty(settings.EmailUserName))
            client.Credentials = new NetworkCredential(settings.EmailUserName, settings.EmailPassword);
        await client.SendMailAsync(message, cancellationToken);
    }
}
