// Stand-in for the maker's shared library Sellerix.Email: an SMTP server and its mailbox.
namespace Sellerix.Email.Services;

public class SmtpSettings
{
    public string EmailAddress { get; set; }

    public string EmailHost { get; set; }

    public string EmailUserName { get; set; }

    public int EmailPort { get; set; }

    public string EmailPassword { get; set; }
}
