// Stand-in for DevExpress.Xpf.Editors.ButtonEdit, ButtonInfo, ButtonInfoCollection and GlyphKind (DevExpress WPF
// 15.2): a text editor with buttons. Each button holds the command it runs and is a logical child of its editor,
// so that its bindings see the editor's data context. Drawing the buttons and clicking them is a renderer's job.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Editors
{
    public enum GlyphKind
    {
        None,
        Regular,
        Plus,
        Search,
        Up,
        Info,
        Edit
    }

    [ContentProperty(nameof(Buttons))]
    public class ButtonEdit : TextEdit
    {
        public static readonly DependencyProperty AllowDefaultButtonProperty = DependencyProperty.Register(
            nameof(AllowDefaultButton), typeof(bool), typeof(ButtonEdit), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowDefaultButtonProperty = DependencyProperty.Register(
            nameof(ShowDefaultButton), typeof(bool), typeof(ButtonEdit), new PropertyMetadata(true));

        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(
            nameof(IsTextEditable), typeof(bool), typeof(ButtonEdit), new PropertyMetadata(true));

        public ButtonEdit()
        {
            Buttons = new ButtonInfoCollection(this);
        }

        public ButtonInfoCollection Buttons { get; }

        public bool AllowDefaultButton
        {
            get { return (bool)GetValue(AllowDefaultButtonProperty); }
            set { SetValue(AllowDefaultButtonProperty, value); }
        }

        public bool ShowDefaultButton
        {
            get { return (bool)GetValue(ShowDefaultButtonProperty); }
            set { SetValue(ShowDefaultButtonProperty, value); }
        }

        public bool IsTextEditable
        {
            get { return (bool)GetValue(IsTextEditableProperty); }
            set { SetValue(IsTextEditableProperty, value); }
        }

        protected override IEnumerator LogicalChildren => Buttons.GetEnumerator();

        internal void Attach(ButtonInfo button) => AddLogicalChild(button);

        internal void Detach(ButtonInfo button) => RemoveLogicalChild(button);
    }

    public class ButtonInfoCollection : Collection<ButtonInfo>
    {
        readonly ButtonEdit owner;

        internal ButtonInfoCollection(ButtonEdit owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ButtonInfo item)
        {
            base.InsertItem(index, item);
            owner.Attach(item);
        }

        protected override void SetItem(int index, ButtonInfo item)
        {
            owner.Detach(this[index]);
            base.SetItem(index, item);
            owner.Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            owner.Detach(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var button in this)
                owner.Detach(button);
            base.ClearItems();
        }
    }

    public class ButtonInfo : FrameworkContentElement
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(ButtonInfo), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            nameof(CommandParameter), typeof(object), typeof(ButtonInfo), new PropertyMetadata(null));

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            nameof(Content), typeof(object), typeof(ButtonInfo), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphKindProperty = DependencyProperty.Register(
            nameof(GlyphKind), typeof(GlyphKind), typeof(ButtonInfo), new PropertyMetadata(GlyphKind.None));

        public static readonly DependencyProperty IsDefaultButtonProperty = DependencyProperty.Register(
            nameof(IsDefaultButton), typeof(bool), typeof(ButtonInfo), new PropertyMetadata(false));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public GlyphKind GlyphKind
        {
            get { return (GlyphKind)GetValue(GlyphKindProperty); }
            set { SetValue(GlyphKindProperty, value); }
        }

        public bool IsDefaultButton
        {
            get { return (bool)GetValue(IsDefaultButtonProperty); }
            set { SetValue(IsDefaultButtonProperty, value); }
        }
    }
}
