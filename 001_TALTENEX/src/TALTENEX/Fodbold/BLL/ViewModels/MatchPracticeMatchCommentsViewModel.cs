/*
 * Loads, adds and deletes comments for one match request through the match-practice service, and
 * exposes each action as a reactive command for the view. The match request given to the
 * constructor is the only context, and when it is null every command returns null without calling
 * the service. Loading maps each service comment into a CommentModel and publishes the list
 * through Comments. Saving and deleting return the service's DBReturnDTO and turn any exception
 * into one with DBReturnDTO.FromException.
 */
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class MatchPracticeMatchCommentsViewModel : ViewModelBase
	{
        /// <summary>
        /// Supplies the Id used to fetch and save comments; the delete path uses it only as a null
        /// guard.
        /// </summary>
        private MatchRequestDTO matchRequest;

        [Reactive] public List<CommentModel> Comments { get; set; }

        /// <summary>
        /// The property is expression-bodied, so each read of it builds a new command around
        /// GetCommentsImpl.
        /// </summary>
        public ReactiveCommand<Unit, List<CommentModel>> GetComments => ReactiveCommand.CreateFromTask(_ => GetCommentsImpl());

        public ReactiveCommand<CommentModel, DBReturnDTO?> SaveComment => ReactiveCommand.CreateFromTask<CommentModel, DBReturnDTO?>(p => SaveCommentImpl(p));

        public ReactiveCommand<CommentModel, DBReturnDTO?> DeleteComment =>ReactiveCommand.CreateFromTask<CommentModel, DBReturnDTO?>(p => DeleteCommentImpl(p));

        public MatchPracticeMatchCommentsViewModel(MatchRequestDTO matchRequest)
		{
            this.matchRequest = matchRequest;
            ViewTitle = "Kommentarer";
            NoResultMessage = "Der er endnu ingen, der har kommenteret på kampen.";
        }

        private async Task<List<CommentModel>> GetCommentsImpl()
        {
            try
            {
                if (matchRequest == null) return null;

                IsBusy = true;

                var c = await ServiceAPI.MatchPractice.GetTeamPracticeComments(matchRequest.Id);

                List<CommentModel> models = new List<CommentModel>();
                // A null comments list leaves models empty, so Comments becomes an empty list
                // rather than null.
                c.comments?.ForEach(x => models.Add(new CommentModel()
                {
                    Id = x.Id,
                    Comment = x.Comment,
                    Created = x.Created,
                    CreatedBy = x.CreatedBy
                }));

                // An exception from the service call skips this line; the catch block resets
                // IsBusy instead.
                IsBusy = false;

                Comments = models;

                return models;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        private async Task<DBReturnDTO> SaveCommentImpl(CommentModel comment)
        {
            try
            {
                if (matchRequest == null) return null;

                // Only the user id is needed here, so the person id is discarded.
                UserAccount.ReadUserAndPerson(out int userId, out long _);

                return await ServiceAPI.MatchPractice.SaveTeamPracticeMatchRequestComment(matchRequest.Id, userId, comment.Comment);
            }
            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }

        private async Task<DBReturnDTO> DeleteCommentImpl(CommentModel comment)
        {
            try
            {
                if (matchRequest == null) return null;

                UserAccount.ReadUserAndPerson(out int userId, out long _);

                // Deletes by the comment's own Id together with the current user id, not by the
                // match request.
                return await ServiceAPI.MatchPractice.DeleteTeamPracticeMatchRequestComment(comment.Id, userId);
            }
            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }
    }
}
