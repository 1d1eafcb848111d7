namespace TALTENEX.Fodbold.BLL{

	/// <summary>
	/// Represents the different types of team cards there are - reflects the values of the same-named enum on server side
	/// </summary>
	public enum TeamCardTypes{

		/// <summary>
		/// Values are explicit and must stay equal to the server's numbers.
		/// </summary>
		Undefined		= 0,
		Grassroot		= 1,
		Elite			= 2,
		Referee			= 3,

		Common			= Grassroot,
		Normal			= Grassroot

	}

}
