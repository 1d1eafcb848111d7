/*
 * Holds bindable state for an overflow-scroll element: distance and its maximum, three messages,
 * and triggered and released flags. MessageColor is derived from MessageType rather than stored.
 * Two message-bus topics let other code replace the triggered message and the message type.
 */
using System;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ViewModels;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class OverflowScrollingViewModel : ReactiveViewModelBase
    {
        private float distance;
        public float Distance
        {
            get => distance;
            set => this.RaiseAndSetIfChanged(ref distance, value);
        }

        private float distanceMax;
        public float DistanceMax
        {
            get => distanceMax;
            set => this.RaiseAndSetIfChanged(ref distanceMax, value);
        }

        private string messageWhenTriggered;
        public string MessageWhenTriggered
        {
            get => messageWhenTriggered;
            set => this.RaiseAndSetIfChanged(ref messageWhenTriggered, value);
        }

        private string messageBeforeTriggered;
        public string MessageBeforeTriggered
        {
            get => messageBeforeTriggered;
            set => this.RaiseAndSetIfChanged(ref messageBeforeTriggered, value);
        }

        private string messageAfterTriggered;
        public string MessageAfterTriggered
        {
            get => messageAfterTriggered;
            set => this.RaiseAndSetIfChanged(ref messageAfterTriggered, value);
        }

        private bool triggered;
        public bool Triggered
        {
            get => triggered;
            set => this.RaiseAndSetIfChanged(ref triggered, value);
        }

        private bool targetReleased;
        public bool TargetReleased
        {
            get => targetReleased;
            set => this.RaiseAndSetIfChanged(ref targetReleased, value);
        }

        /// <summary>
        /// A plain auto-property that raises no change notification, so MessageColor must be
        /// re-read after it changes.
        /// </summary>
        public MessageType MessageType { get; set; } = MessageType.Info;
        public ColorInfo MessageColor
        {
            // Error maps to red, Warning to orange, and every other type to dark gray.
            get => MessageType switch
            {
                MessageType.Error => StyleManager.AppColor.TaltenexRed.ColorInfo,
                MessageType.Warning => StyleManager.AppColor.FlameOrange.ColorInfo,
                _ => StyleManager.AppColor.DarkGray.ColorInfo
            };
        }


        public OverflowScrollingViewModel()
        {
            // The topic strings must match exactly what publishers send; each subscription writes
            // straight into the matching property.
            RxMessageBus.Listen<string>("OverflowScrolling_MessageWhenTriggered_Update").Subscribe(x => MessageWhenTriggered = x);
            RxMessageBus.Listen<MessageType>("OverflowScrolling_MessageType").Subscribe(x => MessageType = x);
        }
    }
}
