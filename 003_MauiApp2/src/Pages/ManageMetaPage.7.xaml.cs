using MauiApp2.Models;
using MauiApp2.PageModels;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
    public ManageMetaPage(ManageMetaPageModel model)
    {
        InitializeComponent();
        BindingContext = model;

        // Initialize drag-to-reorder for top-level categories
        InitializeCategoryDragDrop(model);
    }

    /// <summary>
    /// Base call first, then the order is saved on every exit, which covers drags that raised no
    /// reorder event.
    /// </summary>
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Always persist tag order when leaving the meta management screen
        PersistTagOrder();
    }

    private void OnCategoryNameChanged(object sender, TextChangedEventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // A direct cast, so this handler must be attached to an Entry; any other sender throws.
        var entry = (Entry)sender;
        if (entry.BindingContext is not Tag tag)
            return;

        var newName = e.NewTextValue?.Trim();
        // Blank or whitespace-only input is ignored, so a tag keeps its previous title rather than
        // becoming empty.
        if (!string.IsNullOrWhiteSpace(newName))
        {
            tag.Title = newName;
        }
    }

    private void OnSubTagNameChanged(object sender, TextChangedEventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        var entry = (Entry)sender;
        if (entry.BindingContext is not Tag tag)
            return;

        var newName = e.NewTextValue?.Trim();
        if (!string.IsNullOrWhiteSpace(newName))
        {
            tag.Title = newName;
        }
    }

    private void OnCategoryColorCompleted(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Find the tag by searching through all tags
        foreach (var tag in vm.Tags)
        {
            // Check if this entry holds the tag's Color
            if (sender is Entry entry && entry.Text == tag.Color)
            {
                // Reached only when the entry's text already equals the stored colour, so this
                // assignment just trims that value. An empty Text gives an empty string, not the
                // fallback; the fallback applies only when both are null.
                tag.Color = entry.Text?.Trim() ?? "#000000";
                // Fire-and-forget: the save is not awaited, so a failure does not surface in this
                // handler.
                _ = vm.SaveTagAsync(tag);
                break;
            }
        }
    }

    private void OnCategoryNameCompleted(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Find the tag by iterating through AllowedChildren
        foreach (var tag in vm.Tags)
        {
            // A null AllowedChildren is treated as empty so the loop skips that tag instead of
            // throwing.
            foreach (var child in tag.AllowedChildren ?? new List<Tag>())
            {
                if (sender is Entry entry && entry.Text == child.Title)
                {
                    child.Title = entry.Text?.Trim() ?? "Untitled";
                    _ = vm.SaveTagAsync(child);
                    // This break leaves only the inner loop, so the search continues into the
                    // other categories and a second child with the same title is also saved.
                    break;
                }
            }
        }
    }

    private void OnSubTagNameCompleted(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Find the sub-tag by iterating through top-level tags' AllowedChildren
        foreach (var topTag in vm.Tags)
        {
            foreach (var topChild in topTag.AllowedChildren ?? new List<Tag>())
            {
                foreach (var subChild in topChild.AllowedChildren ?? new List<Tag>())
                {
                    if (sender is Entry entry && entry.Text == subChild.Title)
                    {
                        subChild.Title = entry.Text?.Trim() ?? "Untitled";
                        _ = vm.SaveTagAsync(subChild);
                        // Exits only the innermost loop; same-titled sub-tags under other parents
                        // are still matched and saved.
                        break;
                    }
                }
            }
        }
    }

    private void OnCategoryDeleteClicked(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        // Clicks from a button not bound to a Tag are ignored.
        if (sender is Microsoft.Maui.Controls.Button btn && btn.BindingContext is Tag tag)
        {
            // Trigger the DeleteTagCommand with the tag as parameter
            _ = vm.DeleteTagCommand.ExecuteAsync(tag);
        }
    }

    private void OnSubTagDeleteClicked(object sender, EventArgs e)
    {
        if (BindingContext is not ManageMetaPageModel vm)
            return;

        if (sender is Microsoft.Maui.Controls.Button btn && btn.BindingContext is Tag tag)
        {
            // Trigger the DeleteTagCommand with the tag as parameter
            _ = vm.DeleteTagCommand.ExecuteAsync(tag);
        }
    }

    private void OnCategoriesReordered(object sender, EventArgs e)
    {
        // Categories have been reordered
        // Persist the new order
        PersistTagOrder();
    }
}
