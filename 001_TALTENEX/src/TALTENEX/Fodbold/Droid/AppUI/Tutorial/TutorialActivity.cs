// The tutorial screen: shows the tutorial slides one at a time and records the tutorial as watched.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using AlreTor.BLL.CurrentPlatform;
using ReactiveUI;

namespace TALTENEX.Fodbold.Droid.AppUI.Tutorial
{
    /// <summary>
    /// With NoHistory, Android drops the activity from the back stack once the user leaves it.
    /// </summary>
    [Activity(NoHistory = true)]
    public class TutorialActivity : AppCompatActivity
    {
        /// <summary>
        /// Launch hands the slides to OnCreate through this static field, since the Intent carries
        /// no data. OnCreate takes the slides and clears the field.
        /// </summary>
        static List<TutorialUrlDTO> _pendingSlides;

        /// <summary>
        /// True from OnCreate until OnDestroy.
        /// </summary>
        public static bool IsShowing { get; private set; }
        /// <summary>
        /// Launch sets this to true and OnCreate clears it, so it covers the gap while the activity
        /// is starting.
        /// </summary>
        public static bool WillShow { get; set; }
        /// <summary>
        /// This is invoked after the activity is destroyed. The returned task is not awaited.
        /// </summary>
        public static Func<Task> WillFinish { get; set; }

        TutorialViewModel _viewModel;
        IDisposable _slidesReadySubscription;
        ImageView _slideImage;
        TextView _slideTitle;
        TextView _slideText;
        Button _nextButton;
        int _slideIndex;

        public static void Launch(List<TutorialUrlDTO> slides)
        {
            // A null or empty list does nothing and leaves WillShow unchanged.
            if (slides == null || slides.Count == 0)
                return;

            WillShow = true;
            // Slides are shown in ascending Priority. OrderBy is stable, so equal priorities keep
            // their given order.
            _pendingSlides = slides.OrderBy(x => x.Priority).ToList();

            var activity = SSApplication.CurrentActivity;
            activity?.StartActivity(new Intent(activity, typeof(TutorialActivity)));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            IsShowing = true;
            WillShow = false;

            // With no pending slides the view model gets an empty list, and the first ShowSlide
            // then finishes the tutorial.
            _viewModel = new TutorialViewModel(_pendingSlides ?? new List<TutorialUrlDTO>());
            _pendingSlides = null;

            var root = new LinearLayout(this) { Orientation = Orientation.Vertical };
            _slideTitle = new TextView(this);
            _slideImage = new ImageView(this);
            _slideText = new TextView(this);
            _nextButton = new Button(this);
            _nextButton.Click += (s, e) => NextSlide();
            root.AddView(_slideTitle);
            root.AddView(_slideImage);
            root.AddView(_slideText);
            root.AddView(_nextButton);
            SetContentView(root);

            // Shows the first slide on the UI context as soon as SlidesReady becomes true.
            _slidesReadySubscription = _viewModel.WhenAnyValue(vm => vm.SlidesReady)
                .Where(x => x == true)
                .ObserveOn(AppUtils.GetSynchronizationContext())
                .Subscribe(_ => ShowSlide(0));

            // If loading reports false, ShowSlide(0) still runs. It either shows whatever slides
            // exist or finishes when there are none.
            _viewModel.GetSlides.Execute().Subscribe(loaded =>
            {
                if (!loaded)
                    ShowSlide(0);
            });
        }

        void ShowSlide(int index)
        {
            var slides = _viewModel.Slides;
            // Stepping past the last slide finishes the tutorial. With 3 slides, pressing next at
            // index 2 asks for index 3, which ends it.
            if (slides == null || index >= slides.Count)
            {
                FinishTutorial();
                return;
            }

            _slideIndex = index;
            _slideTitle.Text = slides[index].Title;
            _slideText.Text = slides[index].Text;

            // The image bytes list may be shorter than the slides. A slide without bytes keeps the
            // previously shown image.
            var bytes = _viewModel.SlideImageBytes != null && index < _viewModel.SlideImageBytes.Count ? _viewModel.SlideImageBytes[index] : null;
            if (bytes != null)
                _slideImage.SetImageBitmap(BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length));

            // Every slide except the last shows the next-slide label, and the last shows the
            // finish label.
            _nextButton.Text = index < slides.Count - 1 ? _viewModel.TuturialButtonText_NextSlide : _viewModel.TuturialButtonText_Finish;
        }

        void NextSlide()
        {
            ShowSlide(_slideIndex + 1);
        }

        void FinishTutorial()
        {
            // The tutorial is marked watched only if it had at least one slide. Finish does not
            // wait for that command.
            if (_viewModel.Slides != null && _viewModel.Slides.Count > 0)
                _viewModel.MarkTutorialWatched.Execute().Subscribe();

            Finish();
        }

        protected override void OnDestroy()
        {
            _slidesReadySubscription?.Dispose();
            // IsShowing is cleared before WillFinish runs, so the callback sees the tutorial as
            // closed.
            IsShowing = false;

            base.OnDestroy();

            WillFinish?.Invoke();
        }
    }
}
