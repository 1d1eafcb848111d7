namespace TALTENEX.Fodbold.BLL{

    public enum SignUpStatusKind{
	    
        /// <summary>
        /// Undefined is value 0; the other states follow implicitly, ending with TeamPersonSignOn
        /// at 7.
        /// </summary>
        Undefined,
	    /// <summary>
	    /// Only TALTENEX Administrators/HO may see this status, mainly for debugging (and to reset the state via HO)
	    /// </summary>
	    Unsubscribed,
	    Subscribed,
        /// <summary>
	    /// Kun TALTENEX Admin eller HO kan se denne status - primært til debugging, og for at kunne nulstille tilstanden via HO
	    /// </summary>
	    Available,
	    Selected,
	    SelectedConfirmed,
	    SelectedNotConfirmed,
	    TeamPersonSignOn 
	
    }

}
