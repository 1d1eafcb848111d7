// Developer test page: one video player per test video of SandboxVideoTestViewModel.
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Media;

namespace TALTENEX.Fodbold.Droid.Sandbox.VideoTest
{
    public class SandboxVideoTestFragment : FragmentBase, IViewFor<SandboxVideoTestViewModel>
    {
        public new SandboxVideoTestViewModel ViewModel
        {
            get => (SandboxVideoTestViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (SandboxVideoTestViewModel)value;
        }

        /// <summary>
        /// The view model is created here, so each new fragment gets its own list of test videos.
        /// </summary>
        public SandboxVideoTestFragment()
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            Mode = PageMode.Normal;
            ViewModel = new SandboxVideoTestViewModel();
        }

        /// <summary>
        /// The page is built entirely in code: a scroll view holding a vertical stack, so any
        /// number of players can be scrolled through.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var scrollView = new ScrollView(Context);
            var stack = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
            scrollView.AddView(stack);
            SafeView.AddView(scrollView);

            // Each video gets its tag as a caption and a 16:9 player across the page.
            var playerHeight = Screen.Width * 9 / 16;
            // Videos is read as (platform, reference) pairs; each caption shows the platform and
            // the reference URL.
            foreach (var (platform, reference) in ViewModel.Videos)
            {
                stack.AddView(new TextView(Context) { Text = $"{platform}: {reference.ReferenceUrl}" });

                var player = new SSVideoView(Context);
                // Each player is full-width and playerHeight tall: on a 1080 px wide screen, 1080
                // * 9 / 16 = 607 after integer division.
                stack.AddView(player, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, playerHeight));
                player.Set(reference);

                // A spacer of 10.Px() separates each player from the next caption.
                stack.AddSpacerView(10.Px());
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.CleanUp();
        }
    }
}
