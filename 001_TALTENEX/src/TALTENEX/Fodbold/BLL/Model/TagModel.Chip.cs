using AlreTor.BLL.CurrentPlatform.Chip;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>A tag is shown as a chip of a tag cloud, with its title.</summary>
public partial class TagModel : SSChip
{
    public override string ChipText => Title;
}
