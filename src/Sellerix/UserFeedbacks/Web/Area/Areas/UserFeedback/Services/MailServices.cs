/*
 * Emails a stored user feedback entry with an attached log file. The entry is loaded by id from
 * the database, the configured SMTP values are turned into EmailSettings and checked, and an HTML
 * message is built and passed to IEmailSenderService with those settings. Only the injected sender
 * and options are kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using Microsoft.Extensions.Options;
using Sellerix.Email.Services;
using Sellerix.Email.Services.Interfaces;
using Sellerix.UserFeedbacks.DAL.Repository;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.Repositories;
using System.Threading;
using System.Threading.Tasks;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Services
{
    public class MailServices 
    {
        private readonly IEmailSenderService _emailSenderService;
        private readonly IOptions<UserFeedbackConfigs> _configs;

        public MailServices(IEmailSenderService emailSenderService, IOptions<UserFeedbackConfigs> configs)
        {
            _emailSenderService = emailSenderService;
            _configs = configs;
        }
        
        /// <summary>
        /// The mail goes from and to the same configured SMTP address; the user's own email appears
        /// only as a mailto link in the body.
        /// </summary>
        public async Task SendUserFeedbackEmailAsync(long userId, long userFeedbackId, string message, List<byte> logs, CancellationToken cancellationToken)
        {
            // A new context and repository library are created for each call and disposed when the
            // method ends, instead of coming from the injected services.
            using var context = new NpgsqlEFContext();
            using var userFeedBackRepo = new UserFeedbacksRepositoryLibrary(context);
            var feedback = await userFeedBackRepo.Get<IUserFeedbackRepository>()
                                                 .FindAsync(userFeedbackId, true, cancellationToken: cancellationToken);
            
            var smtpSettings = _configs.Value.SmtpSettings;
            var emailSettings = new EmailSettings()
            {
                EmailFrom = smtpSettings.EmailAddress,
                Host = smtpSettings.EmailHost,
                UserName = smtpSettings.EmailUserName,
                Port = Convert.ToInt32(smtpSettings.EmailPort),
                Pwd = smtpSettings.EmailPassword
            };
            // Validation happens before anything is sent, so bad configuration stops the method
            // without contacting the server.
            if (!emailSettings.IsValid())
            {
                throw new Exception("Email's settings is not valid");
            }

            var subject = $"User #{userId}({feedback.UserName}) feedback.";
            // User values are HTML-encoded because the body is sent as HTML (the true argument),
            // and null values fall back to empty text before encoding.
            var htmlEncoder = HtmlEncoder.Default;
            var encodedEmail = htmlEncoder.Encode(feedback.Email ?? string.Empty);
            var encodedUserName = htmlEncoder.Encode(feedback.UserName ?? string.Empty);
            var body = $"Feedback from <a href=\"mailto:{encodedEmail}\">{encodedUserName} ({encodedEmail})</a>" +
                "<hr/>" + htmlEncoder.Encode(message ?? string.Empty);
            // The log bytes are copied into an array and attached as Logs.txt with the text/plain
            // type.
            await _emailSenderService.SendWithAttachmentAsync(emailSettings.EmailFrom, smtpSettings.EmailAddress, subject, body, true, new("Logs.txt", logs.ToArray(), "text/plain"), cancellationToken, emailSettings);
        }
        
    }
}
