/*
 * View model for an exercise search page that stores its page context, exercise type and
 * create-training callback, sets manual analytics tracking, and builds a context menu whose
 * entries depend on the exercise type.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels.Exercise;
public class ExerciseSearchViewModel : ViewModelBase
{
    public enum ExerciseContext
    {
        Exercise,
        Training,
        User
    }

    public enum ExerciseType
    {
        Football,
        Futsal,
        /// <summary>
        /// Shares Football's underlying value, so Ordinary compares equal to Football.
        /// </summary>
        Ordinary = Football
    }

    private IndexPath _selectedIndexPath;
    private readonly Action openCreateTraining;
    private readonly ExerciseType _exerciseType;

    public IndexPath SelectedIndexPath
    {
        get => _selectedIndexPath;
        // Notifies bindings only when the new value differs from the stored one.
        set => this.RaiseAndSetIfChanged(ref _selectedIndexPath, value);
    }

    public ExerciseContext SearchPageContext { get; set; }

    public ExerciseSearchViewModel(ExerciseContext context, Action openCreateTraining, ExerciseType exerciseType)
    {
        _exerciseType = exerciseType;
        SearchPageContext = context;
        this.openCreateTraining = openCreateTraining;
        AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        AnalyticsTrackingSegment = TrackingAppSegment.OB;
    }

    public override void InitContextMenu()
    {
        base.InitContextMenu();
        var contextMenu = new List<ContextMenuViewModel.ItemViewModel>();

        // Football, or Ordinary with the same value, gets a create-training entry; Futsal gets
        // only help.
        if (_exerciseType == ExerciseType.Football)
        {
            contextMenu.Add(new()
            {
                Title = TXT.Get("create_training"),
                Icon = IconType.Add,
                SelectAction = () => RequestLoginPage1(() => openCreateTraining?.Invoke())
            });
        }

        contextMenu.Add(new()
        {
            Title = TXT.Get("help"),
            Icon = IconType.Help_Outline,
            SelectAction = () => RequestHelpContent("ExerciseChildGuide")
        });

        ContextMenuItems = contextMenu;
    }

    public ExerciseContext GetExerciseContext(int index)
    {
        // Indices other than 0, 1 or 2, such as -1 or 5, fall back to Exercise.
        return index switch
        {
            0 => ExerciseContext.Exercise,
            1 => ExerciseContext.Training,
            2 => ExerciseContext.User,
            _ => ExerciseContext.Exercise,
        };
    }
}
