/*
 * Shows a square live QR camera view with four corner marks and matches each scanned code against
 * the course view model's member list. The first UpdateTile call asks for camera permission and,
 * once it is granted, builds the scanner and starts it. A scan pauses the scanner and looks up the
 * member whose PersonId equals the code. It then either shows a not-recognised toast or opens a
 * person dialog, with the view model's SelectedPerson holding the match. Scanning resumes one
 * second after the toast, after the dialog closes, or after the controlling pager changes page.
 */
using System;
using System.Linq;
using System.Drawing;
using Android.Content;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform.Utilities;
using Android.Views;
using AlreTor.BLL;
using Microsoft.Maui.ApplicationModel;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.Droid.AppUI.Course.Dialogs;
using AlreTor.Scanner;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.Droid.AppUI.Course.Tiles
{
	public class CourseScanTileView : ListItemTileView
	{
		FrameLayout _scannerContainerView;
		ScannerView _scanner;
		/// <summary>
		/// Side of the square scanner: the full screen width less 20.Px(). The same value sizes
		/// both the container and the ScannerView.
		/// </summary>
		readonly int _scannerSize = AlreTor.BLL.CurrentPlatform.Helpers.DisplayHelper.SharedInstance.ScreenSize.Width - 20.Px();
		/// <summary>
		/// Looked up again from ViewModelProvider by the configuration's provider id on every
		/// access, so the tile keeps no reference of its own.
		/// </summary>
		CourseScanViewModel ViewModel => (CourseScanViewModel)ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId);

		public CourseScanTileView(Context context, CourseInfoListItemTileConfiguration configuration) : base(context, configuration)
		{
			// Unlike the settlements tile, this tile shows no visual feedback on touch.
			TouchDownVisualEffect = AlreTor.BLL.TouchVisualEffect.None;
		}

		protected override void InitTile()
		{
			base.InitTile();
			_scannerContainerView = new FrameLayout(Context);
			// Clipping to the outline keeps the camera preview inside the container's bounds.
			_scannerContainerView.ClipToOutline = true;
			ContentView.Add(_scannerContainerView);
            // Eight thin bars inside a 140 x 140 box centred on the content view form four
            // L-shaped corner marks over the camera preview.
            var bracketsContainer = new SSConstraintLayout(Context);
            ContentView.AddSubview(bracketsContainer);
            var bracket1 = new FrameLayout(Context);
            bracket1.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket1);
            var bracket2 = new FrameLayout(Context);
            bracket2.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket2);
            var bracket3 = new FrameLayout(Context);
            bracket3.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket3);
            var bracket4 = new FrameLayout(Context);
            bracket4.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket4);
            var bracket5 = new FrameLayout(Context);
            bracket5.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket5);
            var bracket6 = new FrameLayout(Context);
            bracket6.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket6);
            var bracket7 = new FrameLayout(Context);
            bracket7.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket7);
            var bracket8 = new FrameLayout(Context);
            bracket8.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            bracketsContainer.AddSubview(bracket8);
            
            // Each corner pairs a 2 x 30 vertical bar with a 30 x 2 horizontal bar anchored to the
            // same two box edges: bracket1/2 top-right, 3/4 top-left, 5/6 bottom-left and 7/8
            // bottom-right.
            ANLayoutConstraints.Activate(
                _scannerContainerView.ConstrainSize(_scannerSize),
                bracketsContainer.ConstrainCenterX(),
                bracketsContainer.ConstrainCenterY(),
                bracketsContainer.ConstrainWidth(140.Px()),
                bracketsContainer.ConstrainHeight(140.Px()),
                
                bracket1.ConstrainRight(),
                bracket1.ConstrainTop(),
                bracket1.ConstrainWidth(2.Px()),
                bracket1.ConstrainHeight(30.Px()),
                
                bracket2.ConstrainRight(),
                bracket2.ConstrainTop(),
                bracket2.ConstrainWidth(30.Px()),
                bracket2.ConstrainHeight(2.Px()),
                
                bracket3.ConstrainLeft(),
                bracket3.ConstrainTop(),
                bracket3.ConstrainWidth(2.Px()),
                bracket3.ConstrainHeight(30.Px()),
                
                bracket4.ConstrainLeft(),
                bracket4.ConstrainTop(),
                bracket4.ConstrainWidth(30.Px()),
                bracket4.ConstrainHeight(2.Px()),
                
                bracket5.ConstrainLeft(),
                bracket5.ConstrainBottom(),
                bracket5.ConstrainWidth(2.Px()),
                bracket5.ConstrainHeight(30.Px()),
                
                bracket6.ConstrainLeft(),
                bracket6.ConstrainBottom(),
                bracket6.ConstrainWidth(30.Px()),
                bracket6.ConstrainHeight(2.Px()),
                
                bracket7.ConstrainRight(),
                bracket7.ConstrainBottom(),
                bracket7.ConstrainWidth(2.Px()),
                bracket7.ConstrainHeight(30.Px()),
                
                bracket8.ConstrainRight(),
                bracket8.ConstrainBottom(),
                bracket8.ConstrainWidth(30.Px()),
                bracket8.ConstrainHeight(2.Px())
            );
		}

		
        public override void UpdateTile(object data)
        {
	        
            // The scanner is built only once, and after that this method does nothing with data.
            // If permission was refused, _scanner stays null and the next update asks again.
            if (_scanner == null)
            {
	            InitScanner();
	            return;
            }
            
        }

        void InitScanner()
        {
	        App.AskCameraPermission(granted =>
	        {
		        if (granted)
		        {
			        // Runs inside the permission callback. The scanner gets the same square size
			        // as its container and is inserted as the container's first child.
			        _scanner = new ScannerView(Context, new Size(_scannerSize, _scannerSize));
			        _scannerContainerView.AddView(_scanner, 0);
			        _scanner.SetFrameLayoutParameters(_scannerSize, _scannerSize);
			        // Only the first result of each scan event is handled.
			        _scanner.OnScanResult += (s, e) => { HandleScanResult(e.First()); };
			        StartScanning();
		        }
		        else
		        {
			        // Without a scanner, StartScanning, PauseScanning and ResumeScanning stay
			        // no-ops apart from their log lines.
			        DialogUtils.ShowAlert(Context, "Det er ligegodt pokkers! Der mangler tilsyneladende tilladelse til at anvende enhedens kamera, hvilket er påkrævet for at scanne QR koden!");
		        }
	        });
        }
        
        public void OnControllingPagerDidChangePage()
        {
	        // Called when the pager changes page. Scanning restarts only after the one-second
	        // delay in ResumeScanning.
	        ScrollPageContentToTop();
	        ResumeScanning();
        }
        
        public void StartScanning()
        {
	        // The null check makes this a no-op before permission is granted, though the log line
	        // is still written.
	        _scanner?.StartScanning();
	        SSLogger.Log("SCANNER STARTED");
        }
        
        public void PauseScanning()
        {
	        _scanner?.PauseScanning();
	        SSLogger.Log("SCANNER PAUSED");
        }
        
        public async void ResumeScanning()
        {
	        // Being async void, this returns to the caller at the await, and the scanner resumes
	        // about a second later.
	        await Task.Delay(1000);
	        _scanner?.ResumeScanning();
	        SSLogger.Log("SCANNER RESUMED");
        }
        
		void HandleScanResult(ScanResult result)
		{
			// Pausing first stops further results from arriving while the lookup runs or the
			// dialog is open.
			PauseScanning();
			
            try
			{
				// Cleared first so that a failed lookup leaves no earlier match behind. ForEach
				// visits every member, so if several share the code, the last one wins.
				ViewModel.SelectedPerson = null;
			    ViewModel.MemberList.ForEach(person =>
			    {
				    if (person.PersonId == result.Data)
				    {
					    ViewModel.SelectedPerson = person;
				    }
			    });
			    
			    if (ViewModel.SelectedPerson == null)
			    {
			        // The toast and the resume are posted to the main thread. The error haptic
			        // below is requested at once, without waiting for them.
			        MainThread.BeginInvokeOnMainThread(() =>
			        {
						DialogUtils.Toast.Show("QR koden kunne ikke genkendes");
						ResumeScanning();
			        });
			        
			        ViewModel.RequestHapticFeedback(AlreTor.BLL.HapticFeedbackTypes.Error);
			    }
			    else
			    {
				    // A match gives a warning haptic and opens the dialog, and scanning stays
				    // paused until the dialog closes.
				    ViewModel.RequestHapticFeedback(AlreTor.BLL.HapticFeedbackTypes.Warning);
				    ShowPersonDialog();
			    }
			}
			catch
            {
				// Any exception thrown in the lookup, for example by a null member list, ends here
				// with the same toast.
				DialogUtils.Toast.Show("QR koden kunne ikke genkendes");
			}
		}

		void ShowPersonDialog()
		{
			MainThread.BeginInvokeOnMainThread(() =>
			{
				// The dialog title is the matched person's name. Its content view shares this
				// tile's view model, so both see the same SelectedPerson.
				var dialog = new FootballDialog<CoursePersonDialogContentView>(ViewModel.SelectedPerson.PersonName, new CoursePersonDialogContentView(Context, ViewModel));
				dialog.Show();
				// Closing the dialog clears the selection and calls ResumeScanning, so scanning
				// restarts about a second later.
				dialog.WillClose += () =>
				{
					ViewModel.SelectedPerson = null;
					ResumeScanning();
				};
			});
        }
    }
}
