/*
 * Details model that adds the decoded client log to the feedback fields, rendered as HTML blocks
 * grouped by day, newest day first. The constructor reads the log bytes, passes the text to
 * LogParser and HTML-encodes each day's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Sellerix.LoggingExtension;
using Sellerix.UserFeedbacks.DAL.Models;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Models;

public class UserClientLogModel : UserFeedbackMiddleModel
{
    /// <summary>
    /// Indent put in front of lines that have no readable timestamp.
    /// </summary>
    private static readonly string CustomTab = new(' ', 37);

    private const string DateTimeFormat = "MM-dd-yyyy HH:mm:ss.fff";

    public HtmlString LogBytes { get; set; }
    
    public UserClientLogModel()
    {
        
    }

    public UserClientLogModel(DAL.Models.UserFeedback feedback) : base(feedback)
    {
        string log;
        try
        {
            // A null LogBytes gives an empty log, which produces no day blocks. A read failure
            // puts the exception text in place of the log and parses it like any other text.
            log = feedback.LogBytes != null ? feedback.LogBytes.ReadLog() : string.Empty;
        }
        catch (Exception e)
        {
            log = "Exception : " + e;
        }

        var html = new StringBuilder();
        foreach (var day in LogParser(log))
        {
            // Each day's text is HTML-encoded before it goes inside the pre tag. Only the wrapping
            // markup stays raw in the HtmlString.
            html.AppendFormat("<pre>{0}</pre>", System.Net.WebUtility.HtmlEncode(day.Value));
            html.Append("<hr />");
        }

        LogBytes = new HtmlString(html.ToString());
    }

    /// <summary>
    /// Splits the log on newlines, keys each line by a timestamp, groups lines by calendar day and
    /// orders both days and lines newest first. Empty lines are dropped, so item[0] is always
    /// present.
    /// </summary>
    public Dictionary<DateTime, string> LogParser(string str)
    {
        var items = str.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

        var entries = new System.Collections.ObjectModel.Collection<KeyValuePair<DateTime, string>>();

        var before = new DateTime(2000, 01, 01);
        foreach (var item in items)
        {
            if (item[0] == '[')
            {
                var bracketPos = item.IndexOf(']');
                // The stamp is the text between the leading '[' and the first ']'. It needs at
                // least one character and the exact DateTimeFormat.
                if (bracketPos > 1 &&
                    DateTime.TryParseExact(item.Substring(1, bracketPos - 1), DateTimeFormat,
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None,
                        out var date))
                {
                    //normal
                    entries.Add(new KeyValuePair<DateTime, string>(date, item));
                    // Lines without a stamp that follow this one get keys just below this time.
                    before = date;
                }
                else
                {
                    // bad stack date
                    before = before.AddTicks(-1);
                    // Each line without a stamp gets the previous key minus one tick. A stamped
                    // line at time T followed by two plain lines gives T, T-1 tick and T-2 ticks,
                    // so sorting descending keeps them in their original order. Plain lines before
                    // any stamp get keys just below the fixed starting value, which puts them in
                    // the day before it.
                    entries.Add(new KeyValuePair<DateTime, string>(before, CustomTab + item));
                }
            }
            else
            {
                //all other
                before = before.AddTicks(-1);
                entries.Add(new KeyValuePair<DateTime, string>(before, CustomTab + item));
            }
        }

        return entries.GroupBy(pair => pair.Key.Date)
            .OrderByDescending(x => x.Key).ToDictionary(x => x.Key,
                x => string.Join("\n", x.OrderByDescending(y => y.Key).Select(z => z.Value)));
    }
}
