using System.Windows;
using System.Windows.Controls;

namespace Simple.ControlLibrary
{
    /// <summary>
    /// The text pane: read-only, wrapped and scrolling, with a caret and a selection that stays
    /// visible when focus is elsewhere, so found text shows while the Find box has focus.
    /// </summary>
    public class SimpleTextBox : TextBox
    {
        public SimpleTextBox()
        {
            IsReadOnly = true;
            IsReadOnlyCaretVisible = true;
            IsInactiveSelectionHighlightEnabled = true;
            TextWrapping = TextWrapping.Wrap;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }
    }
}
