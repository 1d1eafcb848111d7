/*
 * Generic view model holding one reactive Descriptor of an interaction-descriptor type, given
 * either through the constructor or set afterwards.
 */
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class RxInteractionDescriptorViewModel<T> : ViewModelBase where T : AlreTor.BLL.RxUI.RxInteraction.InteractionDescriptor
    {
        [ReactiveUI.Fody.Helpers.Reactive]
        public T Descriptor { get; set; }

        public RxInteractionDescriptorViewModel()
            : base()
        {

        }

        public RxInteractionDescriptorViewModel(T descriptor)
            : base()
        {
            Descriptor = descriptor;
        }
    }
}
