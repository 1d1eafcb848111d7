/*
 * Defines an event-argument carrier for match report outcomes and extension methods that copy
 * comment DTO fields into two view shapes: a live-match social event and a comment-stream model.
 * The list converters call the single-item converters once per element. Every converter catches
 * exceptions, writes the message to the console and returns null instead of throwing.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using AlreTor.BLL;

namespace System
{
    /// <summary>
    /// Each constructor fills only the fields it takes, and the rest keep their default values, so
    /// a handler has to check which of Result, Message or Exception was set.
    /// </summary>
    public class MatchReportModelEventArgs : EventArgs
    {
        public TALTENEX.Fodbold.BLL.MatchCheckResult Result;

        public Exception Exception;
        public string Message;

        public MatchReportModelEventArgs()
        {

        }

        public MatchReportModelEventArgs(TALTENEX.Fodbold.BLL.MatchCheckResult result, string message)
        {
            Result = result;
            Message = message;
        }
        public MatchReportModelEventArgs(string message)
        {
            Message = message;
        }

        public MatchReportModelEventArgs(Exception ex)
        {
            Exception = ex;
        }
    }
}
namespace TALTENEX.Fodbold.BLL
{
    using System;

    public static class NTeamCommentDTOExtensions
    {
        /// <summary>
        /// Copies fields one-to-one. A null receiver is legal for an extension method, so a null x
        /// fails with a NullReferenceException on the first property read, and the method returns
        /// null.
        /// </summary>
        public static LiveMatch.SocialEvent ToSocialEvent(this TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamCommentDTO x)
        {
            try 
            {
                return new LiveMatch.SocialEvent()
                {
                    ID = x.ID,
                    Comment = x.Comment,
                    Created = x.Created,
                    HasReport = x.HasReport,
                    HasUserLike = x.HasUserLike,
                    Likes = x.Likes,
                    ImagePath = x.ImagePath,
                    ImageThumbNail = x.ImageThumbNail,
                    ImageCommentThumbNail = x.ImageCommentThumbNail,
                    User = x.User
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A failed item conversion does not stop the loop: ToSocialEvent returns null and that
        /// null is added, so the result can hold null entries. An exception thrown by the iteration
        /// itself discards the partial list and yields null.
        /// </summary>
        public static List<LiveMatch.SocialEvent> ToSocialEvents(this IEnumerable<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamCommentDTO> list)
        {
            try
            {
                var events = new List<LiveMatch.SocialEvent>();
                list.ForEach(new Action<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamCommentDTO>(x => {
                    events.Add(x.ToSocialEvent());
                }));
                return events;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same mapping as ToSocialEvent, except that the DTO's User goes into CreatedBy and ID
        /// into Id.
        /// </summary>
        public static CommentStream.CommentModel ToCommentModel(this TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamCommentDTO x)
        {
            try
            {
                return new CommentStream.CommentModel()
                {
                    Id = x.ID,
                    Comment = x.Comment,
                    Created = x.Created,
                    CreatedBy = x.User,
                    HasReport = x.HasReport,
                    HasUserLike = x.HasUserLike,
                    Likes = x.Likes,
                    ImagePath = x.ImagePath,
                    ImageThumbNail = x.ImageThumbNail,
                    ImageCommentThumbNail = x.ImageCommentThumbNail


                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public static List<CommentStream.CommentModel> ToCommentModels(this IEnumerable<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamCommentDTO> list)
        {
            try
            {
                var models = new List<CommentStream.CommentModel>();
                // Behaves like ToSocialEvents: per-item failures become null entries, while a
                // failure of the loop returns null for the whole list.
                list.ForEach(new Action<DAL.AppService.DTO.NTeamCommentDTO>(x=> { 
                    models.Add(x.ToCommentModel());
                }));
                return models;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
    }
}
