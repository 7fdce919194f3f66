/*
 * Holds the feedback search filter for a view: the chosen status as a string and the status
 * dropdown options. The options come from the values `EnumExt.Elements` returns for
 * `FeedbackStatus`, and an "All" entry is placed first by the `StatusValues` setter.
 * `SearchFeedbackGroupModel` pairs this filter with a jqGrid model, so one view model carries
 * both.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Rendering;
using Sellerix.Extensions;
using Sellerix.JqGrid.Models;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Models;

public class SearchFeedbackModel
{
    public string Status { get; set; }

    private IList<SelectListItem> _statusValues;

    public IEnumerable<SelectListItem> StatusValues
    {
        get => _statusValues;
        // Each assignment builds a new list with "All" first. Assigning the getter's own result
        // back would give two "All" entries. Null makes `AddRange` throw, which is why `Set`
        // checks for null first.
        set
        {
            var values = new List<SelectListItem>
            {
                new() { Text = "All", Value = "all" }
            };
            values.AddRange(value);
            _statusValues = values;
        }
    }

    public SearchFeedbackModel()
    {
    }

    public SearchFeedbackModel(DAL.Models.FeedbackStatus clientLogStatus)
    {
        // Stores the enum name, e.g. `FeedbackStatus.New` becomes "New", which matches the `Value`
        // strings that `Set` builds.
        this.Status = clientLogStatus.ToString();
        this.Set();
    }

    public void Set()
    {
        var statusValues = EnumExt.Elements<DAL.Models.FeedbackStatus>();
        if (statusValues != null)
            this.StatusValues = statusValues.Select(x => new SelectListItem { Text = x.ToString(), Value = x.ToString() });
    }
}

public class SearchFeedbackGroupModel
{
    public SearchFeedbackModel SearchClientLogModel { get; set; }

    public JqWebGridModel WebGridModel { get; set; }

    public SearchFeedbackGroupModel()
    {
    }

    public SearchFeedbackGroupModel(SearchFeedbackModel searchClientLogModel, JqWebGridModel webGridModel)
    {
        SearchClientLogModel = searchClientLogModel;
        WebGridModel = webGridModel;
    }
}
