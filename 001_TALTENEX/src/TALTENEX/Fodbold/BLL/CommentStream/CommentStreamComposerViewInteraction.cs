/*
 * Configures a comment composer view: which inputs it shows, the title and body inputs with their
 * text, any chosen image as data or URL, callbacks around dismissal, and the two alert texts for
 * an empty submit.
 */
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using System;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewModels;
using System.Reactive.Subjects;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.CommentStream
{
    public class CommentStreamComposerViewInteraction : RxViewInteractionConfiguration
    {
        #region Flags Types
        /// <summary>
        /// Bits combine, so Body | Image (2 | 4 = 6) selects the body and image inputs; an unset
        /// Features is None (0).
        /// </summary>
        [Flags]
        public enum FeatureFlags
        {
            None = 0,
            Subject = 1,
            Body = 2,
            Image = 4
        }
        #endregion
        /// <summary>
        /// Expression-bodied, so every read returns the same literal. The second message is the
        /// variant that also mentions the image.
        /// </summary>
        public string NoTextAlertMessage => "Hov, du glemte vist at skrive en kommentar.";
        public string NoTextOrImageAlertMessage => "Hov, du glemte vist at skrive en kommentar el. vælge et billede.";

        #region Properties
        public FeatureFlags Features { get; set; }
        public Action WillDismissComposer { get; set; }
        public Action DidDismissComposer { get; set; }

        public string TitleText { get; set; }
        public TextInputConfiguration TitleConfiguration { get; set; }

        public string BodyText { get; set; }
        public TextInputConfiguration BodyConfiguration { get; set; }

        public string ImageData { get; set; }
        public string ImageUrl { get; set; }

        public bool IsNew { get; set; }        
        public bool IsDeleted { get; set; }
        #endregion
    }
}
