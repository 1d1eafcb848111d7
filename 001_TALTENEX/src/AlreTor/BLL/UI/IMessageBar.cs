using System;
using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.UI;

public interface IMessageBar
{
    /// <summary>
    /// Array length determines the fill color area to apply color to from ther top.
    /// </summary>
    ColorInfo [] BoxColors { get; set; }
    /// <summary>
    /// Colour of the message text, kept separate from the box colours.
    /// </summary>
    ColorInfo TextColor { get; set; }

    /// <summary>
    /// The message type currently being displayed
    /// </summary>
    MessageType MessageType { get; }

    /// <summary>
    /// Shows the message using the default message type.
    /// </summary>
    void Show(string message);

    /// <summary>
    /// Show the message bar with a message and specific message type
    /// </summary>
    void Show(string message, MessageType messageType);

    /// <summary>
    /// Close and destroy the message bar
    /// </summary>
    void Close();


    /// <summary>
    /// Hooks around showing and closing. The "Will" actions run before the animation and the "Did"
    /// actions run after it.
    /// </summary>
    Action WillShowAction { get; set; }
    Action DidShowAction { get; set; }
    Action WillCloseAction { get; set; }
    Action DidCloseAction { get; set; }
}
