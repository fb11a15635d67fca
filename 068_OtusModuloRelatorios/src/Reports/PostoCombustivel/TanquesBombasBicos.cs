/*
 * Builds a printable A4 portrait report of fuel tanks. Each tank row expands into its pumps, and
 * each pump expands into its nozzles, all read from a remote service. InitializeComponent lays out
 * the bands and binds them to the "Bombas" and "Bombas.Bicos" paths, using the three static
 * Configurar helpers for shared label, panel and style settings. ObterRelatorio loads the data and
 * returns the same instance. Setting Favorito stores the flag and announces it through the system
 * event publisher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.PostoCombustivel
{
    public class TanquesBombasBicos : XtraReport, IRelatorioParametros
    {
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private XRControlStyle Title;
        private XRControlStyle FieldCaption;
        private XRControlStyle PageInfo;
        private XRControlStyle DataField;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel16;
        private XRLabel xrLabel24;
        private XRControlStyle evenStyle;
        private XRControlStyle oddStyle;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private XRLabel xrLabel17;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel3;
        private XRPanel xrPanel2;
        private XRPanel xrPanel1;

        /// <summary>
        /// Starts as an empty list and nothing in this class adds to it, so the report declares no
        /// parameters.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public TanquesBombasBicos()
        {
            InitializeComponent();
        }

        public string TituloRelatorio => "Cadastro de tanques, bombas e bicos";
        public string SubTituloRelatorio => string.Empty;
        public bool Retrato => true;
        public string DescricaoDetalhada => "Relatório que detalha informações dos cadastros de tanques, bombas e bicos.";
        public bool Favorito
        {
            get { return _favorito; }
            // Publishes on every assignment, even when the value is unchanged.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }
        public async Task<XtraReport> ObterRelatorio()
        {
            // Replaces the report's DataSource, which InitializeComponent had set to
            // objectDataSource1, with whatever ObterTanques returns over the service channel.
            DataSource = await DadosSistema.GetService().Canal((IPostoCombustivelRelatorioModuleService service) => service.ObterTanques());
            return this;
        }

        /// <summary>
        /// objectDataSource1 was created inside components, so disposing components also disposes
        /// that data source.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Coordinates and sizes are in tenths of a millimetre, because Dpi is 254. Turning off the
        /// StylePriority flags makes this label's own colour, font, borders and alignment win over
        /// any stylesheet style. A null text leaves Text untouched, so data-bound labels keep their
        /// binding.
        /// </summary>
        private static void ConfigurarLabel(XRLabel label, string name, Color backColor, float fontSize, PointF location, SizeF size, string text = null)
        {
            label.BackColor = backColor;
            label.Borders = BorderSide.None;
            label.Dpi = 254F;
            label.Font = new Font("Segoe UI Semibold", fontSize);
            label.LocationFloat = new PointFloat(location.X, location.Y);
            label.Name = name;
            label.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            label.SizeF = size;
            label.StylePriority.UseBackColor = false;
            label.StylePriority.UseBorders = false;
            label.StylePriority.UseFont = false;
            label.StylePriority.UseTextAlignment = false;
            if (text != null)
            {
                label.Text = text;
            }
            label.TextAlignment = TextAlignment.MiddleLeft;
        }

        /// <summary>
        /// Left plus bottom borders draw an L about 3 mm wide and 2.7 mm tall, used as a tree
        /// connector before pump and nozzle rows.
        /// </summary>
        private static void ConfigurarPainel(XRPanel panel, string name, PointFloat location)
        {
            panel.Borders = BorderSide.Left | BorderSide.Bottom;
            panel.Dpi = 254F;
            panel.LocationFloat = location;
            panel.Name = name;
            panel.SizeF = new SizeF(29.74999F, 27.19086F);
            panel.StylePriority.UseBorders = false;
        }

        /// <summary>
        /// Used only for the four named styles; evenStyle and oddStyle are set up directly instead.
        /// </summary>
        private static void ConfigurarEstilo(XRControlStyle style, string name, Font font, Color foreColor)
        {
            style.BackColor = Color.Transparent;
            style.BorderColor = Color.Black;
            style.Borders = BorderSide.None;
            style.BorderWidth = 1F;
            style.Font = font;
            style.ForeColor = foreColor;
            style.Name = name;
        }

        /// <summary>
        /// The page is 2100 by 2970 units, which is 210 by 297 mm (A4), with only a 1.3 mm bottom
        /// margin. The tank number uses format {0:000}, so 7 prints as "007". Pump and nozzle rows
        /// sort by their own Numero. KeepTogetherWithDetailReports keeps each tank row on the same
        /// page as its pumps when possible. Nozzle rows start further right (104 versus 48.6) to
        /// show nesting.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrLabel12 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel11 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            objectDataSource1 = new ObjectDataSource(components);
            Title = new XRControlStyle();
            FieldCaption = new XRControlStyle();
            PageInfo = new XRControlStyle();
            DataField = new XRControlStyle();
            evenStyle = new XRControlStyle();
            oddStyle = new XRControlStyle();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrPanel2 = new XRPanel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel14 = new XRLabel();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            xrPanel1 = new XRPanel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel17 = new XRLabel();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // Detail
            Detail.Controls.AddRange(new XRControl[] { xrLabel12, xrLabel24, xrLabel19, xrLabel16, xrLabel20, xrLabel11 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 58.42F;
            Detail.KeepTogetherWithDetailReports = true;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.SortFields.AddRange(new GroupField[] { new GroupField("Numero", XRColumnSortOrder.Ascending) });
            Detail.StylePriority.UseBorderColor = false;
            Detail.StylePriority.UseBorderDashStyle = false;
            Detail.StylePriority.UseBorders = false;
            Detail.StylePriority.UseBorderWidth = false;
            Detail.StylePriority.UseFont = false;
            Detail.StylePriority.UseForeColor = false;
            Detail.StylePriority.UsePadding = false;
            Detail.StylePriority.UseTextAlignment = false;
            Detail.TextAlignment = TextAlignment.TopLeft;

            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CapacidadeNominal") });
            ConfigurarLabel(xrLabel12, "xrLabel12", Color.Gainsboro, 11F, new PointF(1759.293F, 0F), new SizeF(288.5852F, 58.42F));
            ConfigurarLabel(xrLabel24, "xrLabel24", Color.Gainsboro, 11F, new PointF(560.9182F, 0F), new SizeF(219.7925F, 58.41999F), "Descrição:");
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Numero", "{0:000}") });
            ConfigurarLabel(xrLabel19, "xrLabel19", Color.Gainsboro, 11F, new PointF(388.7498F, 0F), new SizeF(172.1683F, 58.42F));
            ConfigurarLabel(xrLabel16, "xrLabel16", Color.Gainsboro, 11F, new PointF(18.52083F, 0F), new SizeF(370.229F, 58.42F), "Número do tanque:");
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            ConfigurarLabel(xrLabel20, "xrLabel20", Color.Gainsboro, 11F, new PointF(780.7107F, 0F), new SizeF(724.7698F, 58.42F));
            ConfigurarLabel(xrLabel11, "xrLabel11", Color.Gainsboro, 11F, new PointF(1505.481F, 0F), new SizeF(253.8123F, 58.42F), "Capacidade:");

            // TopMargin
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            // BottomMargin
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 13.22917F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            // objectDataSource1
            objectDataSource1.DataSource = typeof(TanqueDto);
            objectDataSource1.Name = "objectDataSource1";

            // Styles
            ConfigurarEstilo(Title, "Title", new Font("Times New Roman", 20F, FontStyle.Bold), Color.Maroon);
            ConfigurarEstilo(FieldCaption, "FieldCaption", new Font("Arial", 10F, FontStyle.Bold), Color.Maroon);
            ConfigurarEstilo(PageInfo, "PageInfo", new Font("Times New Roman", 10F, FontStyle.Bold), Color.Black);
            ConfigurarEstilo(DataField, "DataField", new Font("Times New Roman", 10F), Color.Black);
            DataField.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            evenStyle.BackColor = Color.Gainsboro;
            evenStyle.Name = "evenStyle";
            evenStyle.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            oddStyle.Name = "oddStyle";
            oddStyle.Padding = new PaddingInfo(0, 0, 0, 0, 254F);

            // DetailReport1
            DetailReport1.Bands.AddRange(new Band[] { Detail2, DetailReport2 });
            DetailReport1.DataMember = "Bombas";
            DetailReport1.DataSource = objectDataSource1;
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";

            // Detail2
            Detail2.Controls.AddRange(new XRControl[] { xrPanel2, xrLabel2, xrLabel1, xrLabel13, xrLabel14 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 58.42F;
            Detail2.Name = "Detail2";
            Detail2.SortFields.AddRange(new GroupField[] { new GroupField("Numero", XRColumnSortOrder.Ascending) });

            ConfigurarPainel(xrPanel2, "xrPanel2", new PointFloat(18.80131F, 12.5F));
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bombas.Modelo") });
            ConfigurarLabel(xrLabel2, "xrLabel2", Color.Transparent, 11F, new PointF(580.1777F, 0F), new SizeF(1467.7F, 58.42F));
            ConfigurarLabel(xrLabel1, "xrLabel1", Color.Transparent, 11F, new PointF(381.9278F, 0F), new SizeF(198.2499F, 58.42F), "Modelo:");
            ConfigurarLabel(xrLabel13, "xrLabel13", Color.Transparent, 11F, new PointF(48.5513F, 0F), new SizeF(161.2082F, 58.42F), "Bomba:");
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bombas.Numero") });
            ConfigurarLabel(xrLabel14, "xrLabel14", Color.Transparent, 11F, new PointF(209.7595F, 0F), new SizeF(172.1683F, 58.42F));

            // DetailReport2
            DetailReport2.Bands.AddRange(new Band[] { Detail3 });
            DetailReport2.DataMember = "Bombas.Bicos";
            DetailReport2.DataSource = objectDataSource1;
            DetailReport2.Dpi = 254F;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";

            // Detail3
            Detail3.Controls.AddRange(new XRControl[] { xrPanel1, xrLabel7, xrLabel6, xrLabel4, xrLabel5, xrLabel3, xrLabel18, xrLabel15, xrLabel17 });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 52.19086F;
            Detail3.Name = "Detail3";
            Detail3.SortFields.AddRange(new GroupField[] { new GroupField("Numero", XRColumnSortOrder.Ascending) });

            ConfigurarPainel(xrPanel1, "xrPanel1", new PointFloat(74.3638F, 0F));
            ConfigurarLabel(xrLabel7, "xrLabel7", Color.Transparent, 10F, new PointF(841.5638F, 0F), new SizeF(295.4053F, 52.19081F), "Posição retorno:");
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bombas.Bicos.PosicaoRetorno") });
            ConfigurarLabel(xrLabel6, "xrLabel6", Color.Transparent, 10F, new PointF(1136.969F, 0F), new SizeF(175.3654F, 52.19085F));
            ConfigurarLabel(xrLabel4, "xrLabel4", Color.Transparent, 10F, new PointF(381.9278F, 0F), new SizeF(321.8635F, 52.19084F), "Bico concentrador:");
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bombas.Bicos.BicoConcentrador") });
            ConfigurarLabel(xrLabel5, "xrLabel5", Color.Transparent, 10F, new PointF(703.7913F, 0F), new SizeF(137.7725F, 52.19084F));
            ConfigurarLabel(xrLabel3, "xrLabel3", Color.Transparent, 10F, new PointF(1312.334F, 0F), new SizeF(240.5833F, 52.19084F), "Combustível:");
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bombas.Bicos.ProdutoServicoEmpresa.ProdutoServico.Descricao") });
            ConfigurarLabel(xrLabel18, "xrLabel18", Color.Transparent, 10F, new PointF(1552.918F, 0F), new SizeF(494.96F, 52.19084F));
            ConfigurarLabel(xrLabel15, "xrLabel15", Color.Transparent, 10F, new PointF(104.1138F, 0F), new SizeF(105.6457F, 52.19084F), "Bico:");
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bombas.Bicos.Numero") });
            ConfigurarLabel(xrLabel17, "xrLabel17", Color.Transparent, 10F, new PointF(209.7595F, 0F), new SizeF(172.1683F, 52.19084F));

            // TanquesBombasBicos
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport1 });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new Margins(0, 0, 0, 13);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            StyleSheet.AddRange(new XRControlStyle[] { Title, FieldCaption, PageInfo, DataField, evenStyle, oddStyle });
            Version = "15.2";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
