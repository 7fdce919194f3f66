/*
 * Gives controllers a way to query feedback with the New status through the scoped repository.
 */
using Sellerix.UserFeedbacks.DAL.Models;
using Sellerix.UserFeedbacks.DAL.Repository;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Services;

/// <summary>
/// Registered per scope, so it uses the scope's repository.
/// </summary>
public class UserFeedbacksServices
{
    private readonly IUserFeedbackRepository _userFeedbackRepository;

    public UserFeedbacksServices(IUserFeedbackRepository userFeedbackRepository)
    {
        _userFeedbackRepository = userFeedbackRepository;
    }

    public async Task<int> GetNewUserFeedbacks(CancellationToken cancellationToken)
    {
        // The repository takes the status as a byte, so the enum is cast. The int result is
        // returned unchanged.
        return await _userFeedbackRepository.GetUserFeedbacksByStatus((byte)FeedbackStatus.New, cancellationToken);
    }
}
