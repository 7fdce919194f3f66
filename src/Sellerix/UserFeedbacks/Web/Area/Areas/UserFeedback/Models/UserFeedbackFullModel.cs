/*
 * View model that holds an id, a name, a sync flag and a grid model, all set through the single
 * constructor.
 */
using Sellerix.JqGrid.Models;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Models;

public class UserFeedbackFullModel
{
    public long Id { get; set; }

    public string Name { get; set; }
    
    public bool IsSyncClientLog { get; set; }

    public JqWebGridModel WebGridModel { get; set; }

    public UserFeedbackFullModel(JqWebGridModel webGridModel, long id, string name, bool isSyncClientLog)
    {
        Id = id;
        Name = name;
        WebGridModel = webGridModel;
        IsSyncClientLog = isSyncClientLog;
    }
}
