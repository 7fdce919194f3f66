/*
 * Emails one user feedback to a configured mailbox. It loads the feedback record by id, builds an
 * HTML body with an escaped mailto link and message, and attaches the supplied log bytes as a text
 * file.
 */
using System.Net;
using Microsoft.Extensions.Options;
using Sellerix.Email.Services;
using Sellerix.Email.Services.Interfaces;
using Sellerix.UserFeedbacks.DAL.Repository;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Services;

public class UserFeedbacksEmailServices
{
    private readonly IEmailSenderService _emailSenderService;
    private readonly IUserFeedbackRepository _userFeedbackRepository;
    private readonly IOptionsMonitor<UserFeedbackConfigs> _configs;

    public UserFeedbacksEmailServices(
        IEmailSenderService emailSenderService,
        IUserFeedbackRepository userFeedbackRepository,
        IOptionsMonitor<UserFeedbackConfigs> configs
    )
    {
        _emailSenderService = emailSenderService;
        _userFeedbackRepository = userFeedbackRepository;
        _configs = configs;
    }

    public async Task SendUserFeedbackEmailAsync(
        long userId,
        long userFeedbackId,
        string message,
        List<byte> logs,
        CancellationToken cancellationToken
    )
    {
        // The record supplies the user name and email shown in the subject and body.
        var found = await _userFeedbackRepository.FindAsync(userFeedbackId, true, cancellationToken); 
        // `CurrentValue` is read on every call, so SMTP settings changed in configuration apply
        // without rebuilding the service.
        var settings = _configs.CurrentValue.SmtpSettings;

        // The subject is plain text rather than HTML, so the name is used without escaping.
        var subject = $"User #{userId}({found.UserName}) feedback.";
        // The body is sent as HTML, so the user-supplied name, email and message are escaped
        // before being inserted into markup.
        var encodedUserName = WebUtility.HtmlEncode(found.UserName);
        var encodedEmail = WebUtility.HtmlEncode(found.Email);
        var body = $"Feedback from <a href=\"mailto:{encodedEmail}\">{encodedUserName} ({encodedEmail})</a>"
                   + "<hr/>"
                   + WebUtility.HtmlEncode(message);

        // Sender and recipient are the same configured address. The logs become a "Logs.txt"
        // attachment of type text/plain.
        await _emailSenderService.SendWithAttachmentAsync(
            settings.EmailAddress,
            settings.EmailAddress,
            subject,
            body,
            isBodyHtml: true,
            attachmentFiles: ("Logs.txt", logs.ToArray(), "text/plain"),
            cancellationToken,
            settings
        );
    }
}
