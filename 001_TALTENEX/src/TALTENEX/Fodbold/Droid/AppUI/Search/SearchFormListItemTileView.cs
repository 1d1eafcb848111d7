/*
 * Builds a search form inside a list tile from a SearchFormListItemTileConfiguration. Each control
 * configuration is matched by type, added to the tile's stack view through a factory, and then
 * marked as rendered. A collapsible configuration also gets an expand/collapse button on top.
 * Tapping it writes the opposite state into the configuration and asks the owning view model for a
 * list reload. UpdateTile later compares that stored state with the tile's own state to hide or
 * show the controls. A button group's submit button is bound to whether the search command can
 * execute, and two helpers keep or drop text field focus through a global sticky-focus identifier.
 */
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using System;
using Android.Content;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.UI;
using ReactiveUI;



namespace TALTENEX.Fodbold.Droid.AppUI.Search
{
    public class SearchFormListItemTileView : ListItemTileView
    {
        List<View> _controls = default;
        Controls.TextEditFragment _textEditPage = default;
        Controls.FDK.FDKButton _expandCollapseButton;
        /// <summary>
        /// Holds the state the tile is showing, while the configuration holds the requested state;
        /// UpdateTile reconciles the two.
        /// </summary>
        ExpandableState _expandableState = default;

        Controls.FDK.FDKButton _submitButton;

        /// <summary>
        /// True for any state whose name does not contain "Expand", so Collapsed and any other
        /// non-expanded state both count as collapsed.
        /// </summary>
        public bool Collapsed { get { return !_expandableState.ToString().Contains("Expand");  } }

        public SearchFormListItemTileView(Context context, SearchFormListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            InitForm();

            TouchDownVisualEffect = TouchVisualEffect.None;
        }

        /// <summary>
        /// Looks up the view model by the configuration's provider id. The result is null when that
        /// id resolves to a view model of another type.
        /// </summary>
        private SearchContextViewModel SearchViewModel => ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId) as SearchContextViewModel;
        

        void InitForm()
        {
            StackView.SetSpacing(10.Px());
            StackView.ConstrainTop(15.Px()).Activate();

            if (Configuration.ExtraPadding)
            {
                StackView.ConstrainFillWidth(15.Px()).Activate();
            }

            var searchFormConfig = (Configuration as SearchFormListItemTileConfiguration);

            // Only collapsible configurations copy their initial state here. Otherwise
            // _expandableState keeps its default and no toggle button is added.
            if (searchFormConfig.Collapsible is true)
            {
                _expandableState = searchFormConfig.ExpandableState;
                AddExpandCollapseButton();
            }

            var controls = searchFormConfig.Controls;

            if (controls != null)
            {
                // The type tests run in order: dropdown, range buttons, text input, checkbox,
                // button group. A control is handled by the first match only. A control of none of
                // these types adds no view but is still marked as rendered.
                controls.ForEach(x =>
                {
                    var dropdown = x as DropdownButtonConfiguration;

                    if (dropdown != null)
                    {
                        dropdown.RightMargin = 14.Px();
                       ButtonFactory.AddDropdownButton(StackView, dropdown);
                    }
                    else
                    {
                        var rangeButtons = x as DropdownRangeButtonsConfiguration;

                        if (rangeButtons !=null)
                        {
                            ButtonFactory.AddDropdownRangeButtons(StackView, rangeButtons);
                        }
                        else
                        {
                            var textField = x as TALTENEX.Fodbold.BLL.ControlConfiguration.TextInputConfiguration;

                            if (textField != null)
                            {
                                if (textField.IsMultiline is true)
                                {
                                   var mlField = TextFieldFactory.AddMultiline(StackView,textField);
                                   // Gives the configuration a way to push text into the field
                                   // without user input. The second argument is true only for
                                   // inline edit mode.
                                   textField.SetTextAction = text => mlField.SetTextSilent(text, textField.EditMode == TALTENEX.Fodbold.BLL.ControlConfiguration.TextInputConfiguration.EditModes.Inline);
                                }
                                else
                                {
                                    var slField = TextFieldFactory.AddSingleLine(StackView, textField);
                                    textField.SetTextAction = text => slField.SetTextSilent(text, textField.EditMode == TALTENEX.Fodbold.BLL.ControlConfiguration.TextInputConfiguration.EditModes.Inline);
                                }
                            }
                            else
                            {
                                var checkbox = x as FormCheckboxConfiguration;

                                if (checkbox != null)
                                {
                                    FormCheckboxViewFactory.AddToForm(StackView, checkbox, true);
                                }
                                else
                                {
                                    var buttonGroup = x as ButtonGroupConfiguration;

                                    if (buttonGroup != null)
                                    {
                                        var buttonGroupView = ButtonGroupViewFactory.Add(StackView, buttonGroup, true);

                                        var searchVM = SearchViewModel;

                                        if (searchVM != null)
                                        {
                                            if (searchVM.SearchCommand != null)
                                            {
                                                _submitButton = buttonGroupView.GetButton("submit") as FDKButton;
                                                                
                                                // This binding is added only when a button group
                                                // exists, the provider returns a
                                                // SearchContextViewModel and that view model has a
                                                // search command. The submit button is then enabled
                                                // exactly while the command can execute.
                                                valueObservables.Add(this.WhenAnyObservable(x => x.SearchViewModel.SearchCommand.CanExecute)
                                                                .BindTo(this, x => x._submitButton.Enabled));
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }


                    // Mark it as rendrered in form
                    x.IsUIControlRenderedInForm = true;
                });
            }

            // Hides every child except the toggle button and pins the stack to 30 px, so a
            // collapsed form shows only the button row. The bottom spacer is added after this, so
            // Collapse does not hide it here.
            if (_expandableState == ExpandableState.Collapsed)
            {
                Collapse();
                StackView.ConstrainHeight(30.Px()).Activate();
            }

            // A zero or negative bottom margin adds no spacer.
            if ((Configuration as SearchFormListItemTileConfiguration).BottomMargin > 0)
            {
                StackView.AddSpacerView((Configuration as SearchFormListItemTileConfiguration).BottomMargin);
            }
        }

        private void AddExpandCollapseButton()
        {
            _expandCollapseButton = ButtonFactory.AddButton(StackView, new ButtonConfiguration()
               .SetStyle(ButtonConfiguration.ColorStyle.White)
               .SetSize(SizeCategory.Normal)
               .SetAlignment(Alignment.HCenter)   
               .SetSideMargin(0)
               .SetInfo(new ButtonInfo
               {
                   Text = GetHeaderText(),
                   IconAlignment = Alignment.Center,
                   IconResource = "ic_baseline_unfold_more_black_36pt",
                   IconSize = 18.Px()
               }));


            _expandCollapseButton.SetClickAction(() => ToggleExpandCollapse());
        }

        /// <summary>
        /// Changes only the configuration's state, not the visible one. The visible change happens
        /// later in UpdateTile, once it sees the configuration differ from _expandableState. States
        /// other than Expanded and Collapsed are left as they are, but focus is still dropped and
        /// the list still reloaded.
        /// </summary>
        void ToggleExpandCollapse()
        {
            var config = Configuration as SearchFormListItemTileConfiguration;

            switch (_expandableState)
            {
                case ExpandableState.Expanded:  config.ExpandableState = ExpandableState.Collapsed; break;
                case ExpandableState.Collapsed: config.ExpandableState = ExpandableState.Expanded;  break;
            }

            // Clears focus and the sticky id before the reload, so a focused form field does not
            // get its focus restored afterwards.
            DropFocusIfNeeded();

            Reload();
        }



        private void Collapse()
        {
            // Every child except the toggle button is hidden, including spacers. When there is no
            // toggle button, every child is hidden.
            StackView.Children().Where(x => x != _expandCollapseButton).ForEach(x => x.Gone());

            _expandableState = ExpandableState.Collapsed;
        }

        private void Expand()
        {
            StackView.Children().Where(x => x != _expandCollapseButton).ForEach(x => x.Visible());

            _expandableState = ExpandableState.Expanded;
        }

        private void Reload()
        {
            // The reload goes through the view model found by the configuration's provider id, not
            // through this tile directly.
            ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId).RequestListReload(true, 0, 14, 17);
        }

        private String GetHeaderText()
        {
            // A null header, or one that HasVisibleCharacters rejects, falls back to the fixed
            // default label.
            if (((Configuration as SearchFormListItemTileConfiguration).HeaderText != null && (Configuration as SearchFormListItemTileConfiguration).HeaderText.HasVisibleCharacters()))
            {
                return (Configuration as SearchFormListItemTileConfiguration).HeaderText;
            }

            return "Filtrer";
        }

        public void ResetFocusIfNeeded()
        {
            // Does nothing when no sticky id is set. Otherwise it finds the first text field here
            // whose configuration is sticky and whose identifier equals that id. It requests focus
            // only when the field lacks it, so an already focused field is left alone.
            if (Global.StickyFocusControlID.HasVisibleCharacters())
            {
                var stickyFocusControl = StackView.Children().FirstOrDefault(x => x is FDKTextField field && field.ControlConfiguration.StickyFocus && field.ControlConfiguration.Identifier == Global.StickyFocusControlID) as FDKTextField;

                if (stickyFocusControl != null)
                {
                    if (stickyFocusControl.TextField.HasFocus is false)
                    {
                        stickyFocusControl.TextField.RequestFocus();
                    }
                }
            }
        }

        public void DropFocusIfNeeded()
        {
            // Only one view can hold focus, so the loop stops at the first focused text field.
            foreach (var control in StackView.Children().Where(x => x is FDKTextField))
            {
                if ((control as FDKTextField).TextField.HasFocus is true)
                {
                    (control as FDKTextField).TextField.ClearFocus();
                    break;
                }
            }

            // The sticky id is cleared even when no field had focus, so a later ResetFocusIfNeeded
            // restores nothing.
            Global.StickyFocusControlID = null;
        }

        public override void UpdateTile(string title, object data)
        {
            base.UpdateTile(title, data);

            var config = Configuration as SearchFormListItemTileConfiguration;

            // Example: the tile shows Expanded and the toggle set the configuration to Collapsed,
            // so Collapse runs and the height is then pinned to 30 px. Equal states, or states
            // other than these two, cause no hide or show here.
            if (_expandableState == ExpandableState.Expanded && config.ExpandableState == ExpandableState.Collapsed)
            {
                Collapse();
            }
            else if (_expandableState == ExpandableState.Collapsed && config.ExpandableState == ExpandableState.Expanded)
            {
                Expand();
            }

            if (_expandableState == ExpandableState.Collapsed)
            {
                StackView.ConstrainHeight(30.Px()).Activate();
            }
            else
            {
                // Wrap height undoes the 30 px pin once the form is expanded again.
                StackView.ConstrainWrapHeight().Activate();
            }

            if (Configuration.ExtraPadding)
            {
                StackView.ConstrainFillWidth(15.Px()).Activate();
            }


            // Inline-editing text fields get the Done action on the keyboard, and other fields
            // keep the action they already had.
            foreach (var i in StackView.Children().Where(x => x is FDKTextField).Cast<FDKTextField>())
            {
                if (i.ControlConfiguration.EditMode == TALTENEX.Fodbold.BLL.ControlConfiguration.TextInputConfiguration.EditModes.Inline)
                {
                    i.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
                }
            }
        }
    }
}
