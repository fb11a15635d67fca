// Stand-in for DevExpress.XtraReports.UI.XRControl (DevExpress.XtraReports.v15.2): the base of every
// report element. It holds the layout, appearance, bindings and rules that designer code sets; its
// events are kept for the code that subscribes to them, and are never raised, since no document is laid out.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRControl : Component
    {
        private PointFloat _location;
        private SizeF _size;

        public XRControl()
        {
            Controls = new XRControlCollection(this);
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public float Dpi { get; set; } = 100F;

        public PointFloat LocationFloat
        {
            get { return _location; }
            set { _location = value; }
        }

        public SizeF SizeF
        {
            get { return _size; }
            set { _size = value; }
        }

        public PointF LocationF
        {
            get { return _location; }
            set { _location = value; }
        }

        public RectangleF BoundsF
        {
            get { return new RectangleF(_location, _size); }
            set
            {
                _location = value.Location;
                _size = value.Size;
            }
        }

        public Point Location
        {
            get { return new Point((int)_location.X, (int)_location.Y); }
            set { _location = new PointFloat(value.X, value.Y); }
        }

        public Size Size
        {
            get { return new Size((int)_size.Width, (int)_size.Height); }
            set { _size = new SizeF(value.Width, value.Height); }
        }

        public int Left
        {
            get { return (int)_location.X; }
            set { _location.X = value; }
        }

        public float TopF
        {
            get { return _location.Y; }
            set { _location.Y = value; }
        }

        public int Width
        {
            get { return (int)_size.Width; }
            set { _size.Width = value; }
        }

        public int Height
        {
            get { return (int)_size.Height; }
            set { _size.Height = value; }
        }

        public float WidthF
        {
            get { return _size.Width; }
            set { _size.Width = value; }
        }

        public float HeightF
        {
            get { return _size.Height; }
            set { _size.Height = value; }
        }

        /// <summary>
        /// Font, ForeColor, BackColor and BorderColor are plain properties in this stub, so an
        /// unset one gives null or Color.Empty. In DevExpress, an unset appearance value is taken
        /// from the parent control instead.
        /// </summary>
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public BorderDashStyle BorderDashStyle { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool KeepTogether { get; set; }
        public bool LockedInUserDesigner { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        public string EvenStyleName { get; set; }
        public string OddStyleName { get; set; }

        public StylePriority StylePriority { get; } = new StylePriority();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public FormattingRuleCollection FormattingRules { get; } = new FormattingRuleCollection();
        public XRControlScripts Scripts { get; } = new XRControlScripts();
        public XRControlCollection Controls { get; }

        public XRControl Parent { get; internal set; }

        /// <summary>The nearest report (or detail report) that holds this control; a report is its own when it has no parent.</summary>
        public XtraReportBase Report
        {
            get
            {
                for (var control = Parent; control != null; control = control.Parent)
                {
                    if (control is XtraReportBase report)
                        return report;
                }

                return this as XtraReportBase;
            }
        }

        public event PrintEventHandler BeforePrint;
        public event BindingEventHandler EvaluateBinding;

        /// <summary>Called once when the control is disposed, before its components are released.</summary>
        protected virtual void OnDisposing()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                OnDisposing();
            base.Dispose(disposing);
        }
    }

    /// <summary>Which of a control's own appearance settings win over its style's.</summary>
    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    /// <summary>Names of script handlers that a report designer attached to a control.</summary>
    public class XRControlScripts
    {
        public string OnBeforePrint { get; set; }
    }

    public delegate void BindingEventHandler(object sender, BindingEventArgs e);

    public class BindingEventArgs : System.EventArgs
    {
        public BindingEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }
}
