namespace NativeDialogModes
{
    /// <summary>
    /// ダイアログのモード
    /// </summary>
    public enum eModes
    {
        // 標準モード
        WEBVIEW_DIALOG_MODE = 0,
        FAST_APP_SWITCH_SHARE_DIALOG = 1,
    }
}
