/*
 * Navigation target; None is 0, the default when no target is set.
 */
namespace TALTENEX.Fodbold.BLL{
    
    public enum TargetView{

		None,
        UserAccount,
        Subscription,
        TeamCard,
        HO,
        LivescoreReport,
        Referee,
        SelfRefresh,
        Action

	}

}
