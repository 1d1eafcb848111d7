/*
 * Holds one comment or reply in a comment stream as a ReactiveUI object. The properties marked
 * [Reactive] raise change notifications, so bound views refresh when the text, image, report flag,
 * like state or like count changes; the other properties are plain values. CreateNew and the
 * CreateReply overloads build an unsaved draft stamped with the current time, with its author
 * copied from the first stored user account. FromHOTeamComment and FromHOTeamComments map team
 * comment DTOs into models. NameView derives the shown name from CreatedBy, so CreatedBy must be
 * set before NameView is read.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.Media;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.CommentStream
{
    public class CommentModel : ReactiveObject
    {
        #region Properties
        public int Id { get; set; }
        [Reactive] public string Comment { get; set; }
        [Reactive] public string ImageData { get; set; }
        [Reactive] public string ImagePath { get; set; }
        [Reactive] public string ImageThumbNail { get; set; }
        [Reactive] public string ImageCommentThumbNail { get; set; }
        [Reactive] public bool HasReport { get; set; }
        [Reactive] public bool HasUserLike { get; set; }
        /// <summary>
        /// Reactive like count kept next to HasUserLike, so a view bound to both refreshes when
        /// either changes.
        /// </summary>
        [Reactive] public int Likes { get; set; }
        public UserViewDTO CreatedBy { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Indicates if comment is new or is edit of an existing one
        /// </summary>
        public bool IsNew { get; set; }
        public string OnBehalfOfText { get; set; }
        /// <summary>
        /// Still written by the CreateReply(parent, bool, bool) overload and by FromHOTeamComment,
        /// which fills it from the DTO's IsCoach.
        /// </summary>
        [Obsolete]
        public bool Emphasize { get; set; }
        public bool IsReply { get; set; }
        public bool HasTrailingReply { get; set; }
        public ImageReference PersonStatusIcon { get; set; }
        public ImageReference PersonBadgeIcon { get; set; }

        /// <summary>
        /// Indicates if comment is a main comment or a response (reply) to a specific comment
        /// </summary>
        public bool IsMainComment { get; set; }
        /// <summary>
        /// Points to parent/top-level comment. Only filled out for replies.
        /// </summary>
        public int ParentID { get; set; }
        /// <summary>
        /// Points to parent/top comment. Only filled out for replies.
        /// </summary>
        public int TopLevelCommentID { get; set; }
        public ColorInfo CommentBackgroundColor { get; set; }
        public bool isLastComment { get; set; }
        #endregion

        #region HO specific properties
        public HOTeamActivityDTO HOTeamActivity { get; set; }
        public PersonDTO HOPerson { get; set; }
        public int HOTeamPersonID { get; set; }
        public bool HOIsPrivateComment { get; set; }
        public int HOSignUpStatusId { get; set; }
        public int HOCommentType { get; set; }
        public UserViewDTO HOUserPerson { get; set; }
        #endregion
        public bool IsDeletable { get; set; }

        public int MatchID { get; set; }
        public int PoolID { get; set; }

        public UserViewDTO User { get; set; }

        /// <summary>
        /// Falls through WebName, ProfileName, CreatedBy.FullName() and then Person.FullName, and
        /// returns the first one with visible characters. For example, with a blank WebName and a
        /// ProfileName of "A B" it returns "A B". CreatedBy is read without a null check, so a
        /// model without an author throws here.
        /// </summary>
        public string NameView
        {
            get
            {
                if(CreatedBy.WebName.HasVisibleCharacters())
                {
                    return CreatedBy.WebName;
                }
                else if (CreatedBy.ProfileName.HasVisibleCharacters())
                {
                    return CreatedBy.ProfileName;
                }

                var fullName = CreatedBy.FullName();
                // The null check comes before HasVisibleCharacters is called, because FullName()
                // may give null; the same guard protects the Person name below.
                if (fullName != null && fullName.HasVisibleCharacters())
                {
                    return fullName;
                }

                if (CreatedBy.Person != null)
                {
                    fullName = CreatedBy.Person.FullName;
                    if (fullName != null && fullName.HasVisibleCharacters())
                    {
                        return fullName;
                    }
                }

                // Returns an empty string rather than null, so anything bound to the name always
                // gets a string.
                return "";
            }
        }
        #region Static helpers
        /// <summary>
        /// Returns null when no user account is stored, so callers must handle a missing draft.
        /// Both the UserViewDTO and its nested PersonDTO get the account's names and image, so
        /// every NameView fallback can find a name. Id stays 0.
        /// </summary>
        public static CommentModel CreateNew()
        {
            var userAccount = UserAccount.GetFirst();
            if(userAccount == null)
            {
                return null;
            }
            CommentModel templateModel = new CommentModel()
            {
                IsNew = true,
                Created = DateTime.Now,
                CreatedBy = new UserViewDTO(userAccount.UserID)
                {
                    FirstName = userAccount.FirstName,
                    LastName = userAccount.LastName,
                    ProfileName = userAccount.FullName(),
                    ProfileImagePath = userAccount.ProfileImage,
                    Person = new PersonDTO()
                    {
                        ID = userAccount.PersonId,
                        FirstName = userAccount.FirstName,
                        LastName = userAccount.LastName,
                        ImageUrl = userAccount.ProfileImage
                    }
                }
            };
            return templateModel;
        }

        public static CommentModel CreateReply(CommentModel parentComment)
        {
            // Passes null as the prefill, so Comment starts out null.
            return CreateReply(parentComment, null);
        }

        /// <summary>
        /// ParentID takes the parent's Id, but TopLevelCommentID is copied from the parent's own
        /// TopLevelCommentID. The account check runs first, so with no stored account this returns
        /// null before parentComment is touched; otherwise parentComment must not be null.
        /// </summary>
        public static CommentModel CreateReply(CommentModel parentComment, string prefillText)
        {
            var userAccount = UserAccount.GetFirst();
            if (userAccount == null)
            {
                return null;
            }
            CommentModel templateModel = new CommentModel()
            {
                IsNew = true,
                IsReply = true,
                ParentID = parentComment.Id,
                TopLevelCommentID = parentComment.TopLevelCommentID,
                Comment = prefillText,
                Created = DateTime.Now,
                CreatedBy = new UserViewDTO(userAccount.UserID)
                {
                    FirstName = userAccount.FirstName,
                    LastName = userAccount.LastName,
                    ProfileName = userAccount.FullName(),
                    ProfileImagePath = userAccount.ProfileImage,
                    Person = new PersonDTO()
                    {
                        ID = userAccount.PersonId,
                        FirstName = userAccount.FirstName,
                        LastName = userAccount.LastName,
                        ImageUrl = userAccount.ProfileImage
                    }
                }
            };
            return templateModel;
        }

        /// <summary>
        /// Unlike the overload above, this one sets HasTrailingReply and Emphasize, leaves Comment
        /// null and leaves TopLevelCommentID at 0.
        /// </summary>
        public static CommentModel CreateReply(CommentModel parentComment, bool hasTrailingReply, bool emphasize)
        {
            var userAccount = UserAccount.GetFirst();
            if (userAccount == null)
            {
                return null;
            }
            CommentModel templateModel = new CommentModel()
            {
                IsNew = true,
                IsReply = true,
                HasTrailingReply = hasTrailingReply,
                ParentID = parentComment.Id,
                Created = DateTime.Now,
                Emphasize = emphasize,
                CreatedBy = new UserViewDTO(userAccount.UserID)
                {
                    FirstName = userAccount.FirstName,
                    LastName = userAccount.LastName,
                    ProfileName = userAccount.FullName(),
                    ProfileImagePath = userAccount.ProfileImage,
                    Person = new PersonDTO()
                    {
                        ID = userAccount.PersonId,
                        FirstName = userAccount.FirstName,
                        LastName = userAccount.LastName,
                        ImageUrl = userAccount.ProfileImage
                    }
                }
            };
            return templateModel;
        }

        /// <summary>
        /// Copies the DTO fields one to one; IsCoach becomes Emphasize. Members the DTO does not
        /// supply, such as IsNew, IsReply, TopLevelCommentID and Likes, keep their defaults. Any
        /// exception, including one from a null x, is written to the console and the method returns
        /// null.
        /// </summary>
        public static CommentModel FromHOTeamComment(HOTeamCommentDTO x)
        {
            try
            {
                CommentModel item = new CommentModel()
                {
                    Id = x.Id,
                    ParentID = x.ParentId,
                    Comment = x.Comment,
                    Created = x.Created,
                    CreatedBy = x.CreatedBy,
                    HOIsPrivateComment = x.IsPrivateComment,
                    HOCommentType = x.CommentType,
                    HOSignUpStatusId = x.SignUpStatusId,
                    HOTeamPersonID = x.TeamPerson,
                    HOUserPerson = x.UserPerson,
                    HOTeamActivity = x.TeamActivity,
                    HOPerson = x.Person,
                    OnBehalfOfText = x.OnBehalfOfText,
                    Emphasize = x.IsCoach,
                    IsDeletable = x.IsDeletable
                };
                return item;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Converts the items in enumeration order. FromHOTeamComment catches its own exceptions,
        /// so a DTO that fails to convert adds a null entry instead of stopping the loop. The outer
        /// catch returns null only when the enumeration itself throws.
        /// </summary>
        public static List<CommentModel> FromHOTeamComments(IEnumerable<HOTeamCommentDTO> list)
        {
            try
            {
                List<CommentModel> models = new List<CommentModel>();
                list.ForEach(x =>
                {
                    models.Add(FromHOTeamComment(x));
                });
                return models;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }
        #endregion
    }
}
