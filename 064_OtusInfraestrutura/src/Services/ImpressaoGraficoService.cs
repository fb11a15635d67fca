/*
 * Opens a print preview of a chart found inside a WPF element tree. The element is searched for a
 * ChartControl matching the tag, and that chart is printed stretched to fill a landscape A4 page
 * whose header is the main window's "HeaderTemplate" filled with the title.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Printing;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Otus.Infraestrutura.Interfaces;
using System.Drawing.Printing;
using System.Windows;

namespace Otus.Infraestrutura.Services
{
    public class ImpressaoGraficoService : IImpressaoGraficoService
    {
        public void ImprimirGrafico(object chart, string tagGrafico, string titulo)
        {
            PreviewGrafico(chart as FrameworkElement, tagGrafico, titulo);
        }

        private void PreviewGrafico(FrameworkElement chart, string tagGrafico, string titulo)
        {
            var visitor = new FrameworkElementVisitor<ChartControl>(tagGrafico);
            chart.Visit(visitor);
            var chartControl = visitor.Property;

            // If no ChartControl with the tag is found under the element, nothing is shown and no
            // error is raised.
            if (chartControl.IsNull())
            {
                return;
            }

            chartControl.PrintOptions = new ChartPrintOptions { SizeMode = PrintSizeMode.Stretch };

            // Margins take left, right, top and bottom in hundredths of an inch. Here that is 0.1
            // inch at the sides and 0.2 inch at the top and bottom.
            PrintableControlLink link = new PrintableControlLink(chartControl)
            {
                Landscape = true,
                Margins = new Margins(10, 10, 20, 20),
                PaperKind = PaperKind.A4,
                PageHeaderTemplate = (DataTemplate)Application.Current.MainWindow.FindResource("HeaderTemplate"),
                PageHeaderData = titulo
            };

            PrintHelper.ShowPrintPreview(Application.Current.MainWindow, link).WindowState = WindowState.Maximized;
        }
    }
}
