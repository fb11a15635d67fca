// Stand-in for the report generation from a grid view of DevExpress WPF 15.2 (namespace
// DevExpress.Xpf.Grid.Printing): fills a report with a page header that names the view's visible columns and a
// detail band whose cells show those fields of each of the grid's items.
using System;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Grid.Printing
{
    public static class ReportGenerationExtensions
    {
        const float DefaultColumnWidth = 100F;
        const float RowHeight = 20F;

        public static void Generate(this XtraReport report, TableView view)
        {
            if (view?.Grid == null)
                throw new ArgumentException("The view shows no grid.", nameof(view));

            var header = new PageHeaderBand { HeightF = RowHeight };
            var detail = new DetailBand { HeightF = RowHeight };
            var left = 0F;
            foreach (var column in view.VisibleColumns)
            {
                var width = column.Width.IsStar || double.IsNaN(column.Width.Value) ? DefaultColumnWidth : (float)column.Width.Value;
                header.Controls.Add(new XRLabel
                {
                    Text = column.Header?.ToString() ?? column.FieldName,
                    LocationF = new PointF(left, 0F),
                    WidthF = width,
                    HeightF = RowHeight
                });
                var cell = new XRLabel { LocationF = new PointF(left, 0F), WidthF = width, HeightF = RowHeight };
                cell.DataBindings.Add(new XRBinding("Text", null, column.FieldName));
                detail.Controls.Add(cell);
                left += width;
            }
            report.Bands.Add(header);
            report.Bands.Add(detail);
            report.DataSource = view.Grid.ItemsSource;
        }
    }
}
