// Stand-in for DevExpress.Xpf.RichEdit.RichEditControl, its PopupMenuShowing event and RichEditUICommand (DevExpress
// WPF 15.2): the editor holds its document, and before its context menu opens it raises PopupMenuShowing with the
// menu, whose rich-edit items carry a RichEditUICommand naming the editor command they run. Showing the menu and
// running the commands are a renderer's job.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.Xpf.RichEdit
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class PopupMenuShowingEventArgs : RoutedEventArgs
    {
        public PopupMenuShowingEventArgs(PopupMenu menu)
            : base(RichEditControl.PopupMenuShowingEvent)
        {
            Menu = menu;
        }

        public PopupMenu Menu { get; }
    }

    public class RichEditControl : Control
    {
        public static readonly RoutedEvent PopupMenuShowingEvent = EventManager.RegisterRoutedEvent(
            nameof(PopupMenuShowing), RoutingStrategy.Direct, typeof(PopupMenuShowingEventHandler), typeof(RichEditControl));

        public RichEditDocument Document { get; } = new RichEditDocument();

        public event PopupMenuShowingEventHandler PopupMenuShowing
        {
            add { AddHandler(PopupMenuShowingEvent, value); }
            remove { RemoveHandler(PopupMenuShowingEvent, value); }
        }
    }

    public class RichEditUICommand : ICommand
    {
        public RichEditUICommand(RichEditCommandId commandId)
        {
            CommandId = commandId;
        }

        public RichEditCommandId CommandId { get; }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
        }
    }
}
