/*
 * Configuration bound from the "UserFeedbackConfigs" section, holding the SMTP settings used for
 * feedback email and automatic email text.
 */
using Sellerix.Configuration.Interfaces;
using Sellerix.Email.Services;

namespace Sellerix.UserFeedbacks.Web.Area;

public class UserFeedbackConfigs: IConfigurationModel
{
    /// <summary>
    /// `ConfigureServices` binds this class from the configuration section with this exact name.
    /// </summary>
    public const string SectionKey = "UserFeedbackConfigs";

    public string SectionName => SectionKey;
    
    public SmtpSettings SmtpSettings { get; set; }

    public AutomaticEmailSettings AutomaticEmailSettings { get; set; }
}
public class AutomaticEmailSettings
{
    public string EmailSubject { get; set; }

    public string EmailBody { get; set; }
}
