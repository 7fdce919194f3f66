// Stand-in for the maker's shared library Sellerix.Email: sends mail.
namespace Sellerix.Email.Services.Interfaces;

public interface IEmailSenderService
{
    Task SendWithAttachmentAsync(string from, string to, string subject, string body, bool isBodyHtml,
        (string FileName, byte[] Content, string ContentType) attachmentFiles,
        CancellationToken cancellationToken, SmtpSettings settings);
}
