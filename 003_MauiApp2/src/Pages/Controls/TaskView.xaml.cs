/*
 * Code-behind for a Border-based task row. When its checkbox changes, it writes the new state into
 * the bound ProjectTask and then runs TaskCompletedCommand with that task, so the parent decides
 * what follows.
 */
using CommunityToolkit.Mvvm.Input;
using MauiApp2.Models;
using MauiApp2.PageModels;
using System.Windows.Input;

namespace MauiApp2.Pages.Controls;

public partial class TaskView : Border
{
    public static readonly BindableProperty TaskCompletedCommandProperty =
        BindableProperty.Create(
            nameof(TaskCompletedCommand),
            typeof(ICommand),
            typeof(TaskView));

    public ICommand TaskCompletedCommand
    {
        get => (ICommand)GetValue(TaskCompletedCommandProperty);
        set => SetValue(TaskCompletedCommandProperty, value);
    }

    public TaskView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Does nothing unless the checkbox's binding context is a ProjectTask. If no command is set,
    /// only the task's IsCompleted is updated.
    /// </summary>
    private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // 1. Get the bound task correctly
        if ((sender as CheckBox)?.BindingContext is not ProjectTask task)
            return;

        // 2. Stop if no real change
        if (task.IsCompleted == e.Value)
            return;

        // 3. Update the value
        task.IsCompleted = e.Value;
        // 4. Notify the parent
        TaskCompletedCommand?.Execute(task);
    }
}
