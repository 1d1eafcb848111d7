namespace AlreTor.BLL.CurrentPlatform.Delegates
{
    /// <summary>
    /// What the permission helper asks of the app: its name for the prompts, the text that
    /// explains why storage access matters, and whether that text has been shown already.
    /// </summary>
    public class PermissionHelperDelegate
    {
        bool didDisplayExternalStoragePermissionInfo;

        public virtual string GetAppName() => Global.AppName;

        /// <summary>Null: the helper's own default text.</summary>
        public virtual string GetExternalStoragePermissionImportanceInfo() => null;

        public virtual bool GetDidDisplayExternalStoragePermissionInfo() => didDisplayExternalStoragePermissionInfo;

        public virtual void SetDidDisplayExternalStoragePermissionInfo(bool didDisplay) => didDisplayExternalStoragePermissionInfo = didDisplay;
    }
}
