/*
 * Holds an item's id and selection flag, plus a one-shot visibility signal that observers of
 * ChangeToVisible react to.
 */
using System.Runtime.CompilerServices;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace System
{
    /// <summary>
    /// Represents the selection and visibility state of an item.
    /// </summary>
    public class SelectorModel : ReactiveObject
    {
        public int ItemId { get; set; }

        [Reactive] public bool? ChangeToVisible { get; private set; }
        [Reactive] public bool IsSelected { get; set; }

        public SelectorModel(int itemId)
        {
            this.ItemId = itemId;
        }

        public SelectorModel(int itemId, bool isSelected)
        {
            this.ItemId = itemId;
            this.IsSelected = isSelected;
        }

        public void Show()
        {
            // The value is reset to null right away so that every call raises a fresh change;
            // otherwise a repeated Show would set an equal value and notify no one.
            this.ChangeToVisible = true;
            this.ChangeToVisible = null;
        }

        public void Hide()
        {
            this.ChangeToVisible = false;
            this.ChangeToVisible = null;
            this.IsSelected = false;
        }
    }
}
