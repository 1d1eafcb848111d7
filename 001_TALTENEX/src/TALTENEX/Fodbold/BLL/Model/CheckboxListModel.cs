/*
 * Describes a titled checkbox list. Items start enabled, carry their initial checked state, and
 * expose a callback that takes a bool and an int.
 */
namespace TALTENEX.Fodbold.BLL.Model;

public class CheckboxItemModel {
    public int Id { get; set; }
    public string Text { get; set; }
    public bool Enabled { get; set; }  = true;
    public bool InitiallyChecked { get; set; }
    public Action<bool, int> CheckedChanged { get; set; }
}

public class CheckboxListModel {
    public string Title { get; set; }
    public string Details { get; set; }
    public List<CheckboxItemModel> CheckboxItems { get; set; }
}
