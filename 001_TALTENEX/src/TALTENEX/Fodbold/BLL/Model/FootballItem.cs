/*
 * Provides list-item types. FootballItem only forwards its constructors to DataItem, and
 * FootballItem<T> adds typed views of the base Payload and Data. GenericListItem<T> is a
 * standalone holder of title, subtitle and payload.
 */
namespace TALTENEX.Fodbold.BLL.Model;

using AlreTor.BLL.DataSet;

public class FootballItem : DataItem {
    public FootballItem() {

    }

    public FootballItem(string title) : base(title) {

    }

    public FootballItem(string title, int index) : base(title, index) {

    }

    public FootballItem(string title, string subtitle) : base(title, subtitle) {

    }

    public FootballItem(string title, string subtitle, int index) : base(title, subtitle, index) {

    }
}

public class FootballItem<T> : FootballItem {
    /// <summary>
    /// Hides the base Payload with `new`, so code holding the item as FootballItem or DataItem
    /// still sees the untyped member. The getter casts whatever the base stores to T, so a value of
    /// another type stored through the base class fails when read here.
    /// </summary>
    public new T Payload {
        get => (T)base.Payload;
        set => base.Payload = value;
    }

    /// <summary>
    /// Same typed view as Payload, applied to the base Data member.
    /// </summary>
    public new T Data {
        get => (T)base.Data;
        set => base.Data = value;
    }

    public FootballItem() {

    }

    public FootballItem(string title) : base(title) {

    }

    public FootballItem(string title, int index) : base(title, index) {

    }

    public FootballItem(string title, string subtitle) : base(title, subtitle) {

    }

    public FootballItem(string title, string subtitle, int index) : base(title, subtitle, index) {

    }
}

public class GenericListItem<T> {
    public T Payload { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }

    public GenericListItem() {

    }

    public GenericListItem(string title) {
        Title = title;
    }

    public GenericListItem(string title, string subtitle) {
        Title = title;
        Subtitle = subtitle;
    }

    public GenericListItem(string title, T payload) {
        Title = title;
        Payload = payload;
    }

    public GenericListItem(string title, string subtitle, T payload) {
        Title = title;
        Subtitle = subtitle;
        Payload = payload;
    }
}
