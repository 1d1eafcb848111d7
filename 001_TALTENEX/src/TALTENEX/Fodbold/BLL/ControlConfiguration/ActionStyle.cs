namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	/// <summary>
	/// Look of a contextual swipe action: a normal action or one that deletes.
	/// </summary>
	public enum ActionStyle
	{
		Normal,
		Destructive
	}
}
