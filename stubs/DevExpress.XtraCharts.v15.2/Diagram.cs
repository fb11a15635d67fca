// Stand-in for the diagram, axes, strips and panes of DevExpress.XtraCharts (DevExpress.XtraCharts.v15.2),
// holding what report designer code sets.
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public abstract class Diagram
    {
    }

    public class XYDiagram : Diagram, ISupportInitialize
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public XYDiagramPane DefaultPane { get; } = new XYDiagramPane();

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, so settings made between them apply at
        /// once; in XtraCharts the pair marks a batch of initialization that the diagram finishes
        /// at EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class Axis
    {
        public StripCollection Strips { get; } = new StripCollection();
        public DefaultBoolean Visibility { get; set; }
        public string VisibleInPanesSerializable { get; set; }
        public WholeAxisRange WholeRange { get; } = new WholeAxisRange();
    }

    public class WholeAxisRange
    {
        public bool AutoSideMargins { get; set; } = true;
        public double SideMarginsValue { get; set; }
    }

    public class XYDiagramPane
    {
        public DefaultBoolean EnableAxisXScrolling { get; set; }
        public DefaultBoolean EnableAxisXZooming { get; set; }
        public DefaultBoolean EnableAxisYScrolling { get; set; }
        public DefaultBoolean EnableAxisYZooming { get; set; }
    }

    public class StripCollection : Collection<Strip>
    {
        public void AddRange(IEnumerable<Strip> strips)
        {
            foreach (var strip in strips)
                Add(strip);
        }
    }

    /// <summary>A band of the diagram between two axis values, drawn behind the series.</summary>
    public class Strip : ISupportInitialize
    {
        public string Name { get; set; }
        public string AxisLabelText { get; set; }
        public bool ShowAxisLabel { get; set; }
        public Color Color { get; set; }
        public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
        public StripLimit MinLimit { get; } = new StripLimit();
        public StripLimit MaxLimit { get; } = new StripLimit();

        /// <summary>
        /// Like XYDiagram, the strip's BeginInit and EndInit are empty here, so no setup waits for
        /// EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class StripLimit
    {
        public bool Enabled { get; set; } = true;
        public string AxisValueSerializable { get; set; }
    }

    public class RectangleFillStyle
    {
        public FillMode FillMode { get; set; }
        public RectangleGradientFillOptions Options { get; set; }
    }

    public class RectangleGradientFillOptions
    {
        public RectangleGradientMode GradientMode { get; set; }
    }

    public enum FillMode
    {
        Empty,
        Gradient
    }

    public enum RectangleGradientMode
    {
        TopToBottom,
        BottomToTop
    }
}
