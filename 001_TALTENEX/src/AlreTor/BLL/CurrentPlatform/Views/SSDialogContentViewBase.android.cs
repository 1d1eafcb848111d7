/*
 * Abstract base for dialog content: it builds its children in InitView whenever it is added to a
 * superview, and it receives CloseDialogRequest and OnDialogWillShow from SSDialog.
 */
using Android.Content;
using System;

#nullable enable

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public
    abstract class SSDialogContentViewBase : SSConstraintLayout, ISSDialogContent
    {
        public Action? CloseDialogRequest { get; set; }

        public SSDialogContentViewBase(Context context) :
            base(context) { }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            InitView();
        }

        protected virtual void InitView() { }
        /// <summary>
        /// Called by SSDialog once the dialog layout is built, before it is shown.
        /// </summary>
        public virtual void OnDialogWillShow() { }
    }
}
