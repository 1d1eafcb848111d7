/*
 * Runs the comment stream for one activity and one player. The team role picks the feature flags
 * passed to the base stream, and whether the role is Coach is also sent as the last argument of
 * GetHOCommentList. GetComments fetches the list, converts it to CommentModel items and hands them
 * to BuildCommentTree. Submit and delete call the server and, on success, re-run GetComments, so
 * the tree is always rebuilt from fresh data rather than edited in place.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using HOTeamActivity = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO;

public class HOCommentStreamViewModel : CommentStreamViewModel
{
    public int HOActivityId { get; set; }

    public HOTeamDTO.TeamRole HOTeamRole { get; set; }

    private long _playerPersonId;
    public ReactiveCommand<Unit, List<HOTeamCommentDTO>> GetComments { get; private set; }

    /// <summary>
    /// The base call reads hoTeam.Role directly, so hoTeam must be non-null before any field is
    /// assigned.
    /// </summary>
    public HOCommentStreamViewModel(HOTeamActivity.TeamActivityPersonModel hoActivity, HOTeamDTO hoTeam, long playerPersonId)
        : base(hoTeam.Role == HOTeamDTO.TeamRole.Coach ? CommentFeatureFlags.HOCoachComment : CommentFeatureFlags.HOComment)
    {
        HOActivityId = hoActivity.TeamActivity.Id;
        HOTeamRole = hoTeam.Role;
        _playerPersonId = playerPersonId;

        GetComments = ReactiveCommand.CreateFromTask<List<HOTeamCommentDTO>>(_ => GetCommentsImpl() );

        AnalyticsTrackingSegment = TrackingAppSegment.KK;
    }

    private async Task<List<HOTeamCommentDTO>> GetCommentsImpl()
    {
        try
        {

            // The same activity id and player id are used by InsertHOComment, so reads and writes
            // address one stream.
            var comments = await ServiceAPI.HO.GetHOCommentList(HOActivityId, _playerPersonId, HOTeamRole == HOTeamDTO.TeamRole.Coach);

            var allComments = CommentModel.FromHOTeamComments(comments);
            BuildCommentTree(allComments);

            return comments;
        }
        catch
        {
            // On any exception the command yields null and BuildCommentTree is not reached.
            return null;
        }
    }

    protected override async void SubmitComment(CommentModel comment)
    {
        var service = await ServiceAPI.HO.InsertHOComment(HOActivityId, _playerPersonId, comment.Comment, comment.HOIsPrivateComment, AuthorizationUtils.LocalUser.UserID, comment.ParentID);
        if(service.IsSuccess)
        {
            // The draft is cleared only after the server accepted it, so a failed submit keeps the
            // text for another try.
            this.WorkingComment = null;

            // Subscribe is what starts the command; the reload rebuilds the tree with the new
            // comment.
            GetComments.Execute().Subscribe();
            return;
        }

        ShowAlertDialog(service?.Message ?? TXT.Get("insert_error_message"), TXT.Get("error"), TXT.Ok);
    }

    protected override async void DeleteComment(CommentModel comment)
    {
        var result = await ServiceAPI.HO.DeleteHOComment(comment.Id, AuthorizationUtils.LocalUser.UserID);
        if(result.IsSuccess == true)
        {
            GetComments.Execute().Subscribe();
            return;
        }

        ShowAlertDialog(result?.Message ?? TXT.Get("delete_error_message"), TXT.Get("error"), TXT.Ok);
    }
}
