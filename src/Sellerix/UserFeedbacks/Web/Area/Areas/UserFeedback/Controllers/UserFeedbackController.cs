/*
 * Admin pages for user feedback: a paged history grid of every feedback, a per-user grid, a
 * details page for setting status and admin comment, and deletion. Grid pages render a
 * JqWebGridModel whose data URL points at List or ListHistory, and those actions return the JSON
 * rows. Both JSON actions query the repository, page the results and map each entity to a row
 * model. Edits and deletions change tracked entities and are committed through the unit of work's
 * SaveChangesAsync.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Sellerix.Authorization.Web.DAL.Models.Core;

using Sellerix.UserFeedbacks.DAL.Repository;
using Sellerix.UserFeedbacks.DAL.Repository.Base;
using Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Models;
using Sellerix.JqGrid.Extensions;
using Sellerix.JqGrid.Models;
using Sellerix.JqGrid.Models.Grid;
using Sellerix.Paginator;
using Sellerix.UserFeedbacks.DAL.Models;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Controllers;

[Area(nameof(UserFeedback))]
[UserFeedbackControllerAuthorize]
public class UserFeedbackController : BaseUserFeedbackController
{
    private readonly IUserFeedbackRepository _userFeedbackRepository;
    private readonly IUserIsSyncRepository _userIsSyncRepository;
    private readonly IUserFeedbackUnitOfWork _userFeedbackUnitOfWork;
    /// <summary>
    /// Rows per page for both the per-user grid and the history grid.
    /// </summary>
    private const ushort HistoryRowsPerPage = 30;
    
    public UserFeedbackController(UserManager<ApplicationUser> userManager,
        IUserFeedbackRepository userFeedbackRepository,
        IUserIsSyncRepository userIsSyncRepository,
        IUserFeedbackUnitOfWork userFeedbackUnitOfWork) : base(userManager)
    {
        _userFeedbackRepository = userFeedbackRepository;
        _userIsSyncRepository = userIsSyncRepository;
        _userFeedbackUnitOfWork = userFeedbackUnitOfWork;
    }

    [HttpGet]
    public ActionResult Index(long id, int? page)
    {
        // Inner join, so a user is found only if they have both a feedback row and a sync row. The
        // IsSync value is selected but not read afterwards.
        var user = _userFeedbackRepository.Query()
            .Join(
                _userIsSyncRepository.Query(),
                feedback => feedback.UserId,
                sync => sync.UserId,
                (feedback, sync) => new
                {
                    feedback.UserId, 
                    feedback.UserName, 
                    sync.IsSync,
                }).FirstOrDefault(x => x.UserId == id);

        // An unknown user id sends the admin to the full history instead.
        if (user == null)
            return RedirectToAction(nameof(History), nameof(UserFeedback));

        // The grid's data URL carries the user id, so List returns only this user's feedback. The
        // total count is passed as 0 here.
        var model = new JqWebGridModel<UserFeedbackMiddleModel>(
            "jqGridUserFeedback",
            Url.Action("List", new { id }),
            page, 0, HistoryRowsPerPage,
            null, false,
            showId: true, showUserName: false, showIsSyncClientLog: false, showStatus: false, showEmail: true,
            showCreated: true,
            showMessage: true);

        return View(model);
    }

    [HttpGet]
    public JsonResult List(GridSettings grid, long id)
    {
        // Newest feedback (highest Id) comes first. Each row is built with the second constructor
        // argument set to true.
        var paginator = _userFeedbackRepository.Query(userId: id)
            .OrderByDescending(x => x.Id)
            .Paginate(grid.RowsPerPage, grid.Page,
                feedback => new UserFeedbackMiddleModel(feedback, true));

        // Wraps rows per page, current page, total count and the page's rows for the grid.
        return Json(new JsonJqGrid<UserFeedbackMiddleModel>(grid.RowsPerPage,
            paginator.Page, paginator.TotalCount, paginator.List));
    }
        
    [HttpGet]
    public ActionResult History(long? id, int? page, string status = null)
    {
        // Total count of all feedback, passed into the history grid model.
        var count = _userFeedbackRepository.Count();
            
        var model = new JqWebGridModel<UserFeedbackJqModel>(
            "jqGridUserFeedbackHistory",
            Url.Action("ListHistory"),
            page, count, HistoryRowsPerPage,
            null, false,
            showId: true, showUserName: false, showIsSyncClientLog: false, showStatus: false, showEmail: true,
            showCreated: true,
            showMessage: true);
            
        return View(model);
    }

    [HttpGet]
    public JsonResult ListHistory(GridSettings grid)
    {
        // GridQuery is given the grid settings, with "id" descending as the default sort.
        // grid.Page goes into each row so its Details and Delete links return to the same page.
        var paginator = _userFeedbackRepository.Query()
            .GridQuery(grid, "id", ListSortDirection.Descending)
            .Paginate(grid.RowsPerPage, grid.Page,
                feedback => new UserFeedbackJqModel(feedback, grid.Page));
                
        return this.JqGridJsonResult(paginator);
    }

    [HttpGet]
    public async Task<ActionResult> Details(long id, int? page, CancellationToken cancellationToken, bool isBackToUser = false)
    {
        var feedback = await _userFeedbackRepository.FindAsync(id, false, cancellationToken);
        if (feedback == null)
            return RedirectToAction(nameof(History));

        var model = new UserClientLogModel(feedback);

        // Both values go to the view through ViewBag.
        ViewBag.IsBackToUser = isBackToUser;
        ViewBag.Page = page;

        return View(model);
    }

    [HttpPost]
    public async Task<ActionResult> Details(long id, UserClientLogModel model, CancellationToken cancellationToken, int? page, bool isBackToUser = false)
    {
        ViewBag.IsBackToUser = isBackToUser;
        // Binding and validation run again. AdminComment is required and must be 1 to 500
        // characters, so an empty comment re-renders the form. Page is not put into ViewBag on
        // this path.
        if (!await TryUpdateModelAsync(model))
            return View(model);

        var feedback = await _userFeedbackRepository.FindAsync(id, false, cancellationToken);
        // If the feedback was removed in the meantime, redirect to the GET Details, which in turn
        // redirects to History.
        if (feedback == null)
            return RedirectToAction(nameof(Details), new { id });

        // Only status and admin comment are taken from the form. The entity is saved through the
        // unit of work.
        feedback.ClientLogStatusType = model.Status;
        feedback.AdminComment = model.AdminComment;
        await _userFeedbackUnitOfWork.SaveChangesAsync(cancellationToken);
            
        return RedirectToAction(nameof(History), new { id, page });
    }

    /// <summary>
    /// Only Delete needs an antiforgery token.
    /// </summary>
    [HttpPost, ValidateAntiForgeryToken]
    public async Task<ActionResult> Delete(long id, int? page, CancellationToken cancellationToken)
    {
        // The removal is committed by the SaveChangesAsync that follows.
        await _userFeedbackRepository.RemoveAsync(id, cancellationToken);
        await _userFeedbackUnitOfWork.SaveChangesAsync(cancellationToken);

        return RedirectToAction(nameof(History), new { page });
    }
}
