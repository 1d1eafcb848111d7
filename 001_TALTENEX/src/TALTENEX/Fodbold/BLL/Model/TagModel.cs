namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// One tag of a tag cloud (a filter chip). A disabled tag is shown dimmed and does not react.
/// </summary>
public partial class TagModel
{
    public TagModel(string title, bool isEnabled, object payload)
    {
        Title = title;
        IsEnabled = isEnabled;
        Payload = payload;
    }

    public string Title { get; set; }

    public bool IsEnabled { get; set; }

    public object Payload { get; set; }

    /// <summary>
    /// A tap flips the tag between selected and not.
    /// </summary>
    public bool Toggleable { get; set; } = true;

    public Action<TagModel> ItemClicked { get; set; }
}
