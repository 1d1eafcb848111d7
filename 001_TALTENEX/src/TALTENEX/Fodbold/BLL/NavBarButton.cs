/*
 * Navigation bar buttons numbered by position from None 0 to Close 38; inserting a member shifts
 * every later value.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum NavBarButton
    {
        None,
        /// <summary>
        /// Hidden is 1, a value apart from None (0); a test for None does not catch it.
        /// </summary>
        Hidden,
        Home,
        Help,
        Plus,
        Calendar,
        Save,
        Bell1,
        Bell2,
        Refresh,
        Camera,
        ContextMenu,
        CheckMark,
        Cross,
        Rotate,
        iCal,
        RotateScreen,
        Share,
        BackArrow,
        ChevronLeft,
        Pencil,
        TeamFormation,
        Text_Save,
        Cog,
        GlossyDelete,
        MagnifierGlass,
        Chat,
        MO_Inbox,
        MO_Home,
        MO_BackArrow,
        MDC_ic_more_horiz_white_24pt,
        MDC_ic_code_white_36pt,
        MDC_ic_menu_white_36pt,
        MDC_ic_developer_mode_white_36pt,
        MDC_ic_build_white_24pt,
        MDC_ic_arrow_back_ios_new_white_24pt,
        MDC_ic_eye_white_24pt,
        Wallet,
        Close
    }

}
