/*
 * Keeps one lazily created ViewModelProvider, an object store of view models; the private
 * constructor leaves GetInstance and Instance as the only way to reach it.
 */
using AlreTor.BLL.Utilities;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class ViewModelProvider : ObjectStorage<ViewModelBase>
	{
		static ViewModelProvider instance;

		private ViewModelProvider() : base()
		{

		}

		public static ViewModelProvider GetInstance()
		{
			if (instance == null)
			{
				instance = new ViewModelProvider();
			}
			return instance;
		}

		public static ViewModelProvider Instance => GetInstance();
		public static bool HasInstance => instance != null;
	}
}
