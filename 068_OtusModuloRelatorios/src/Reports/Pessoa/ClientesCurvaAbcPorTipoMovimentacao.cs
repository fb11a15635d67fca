/*
 * Defines a landscape DevExpress report that lists clients with their sales totals, cumulative
 * percentage and ABC class, filtered by movement origin and a date range. The constructor builds
 * three parameter view models and exposes them through Parametros. ObterRelatorio reads those
 * parameters, fetches the rows from the person-report service and binds them to the report. It
 * also reduces the rows to one point per class for the chart. InitializeComponent lays out a
 * header holding the chart and column captions, one detail row per client, and a footer with a
 * total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.EntitiesServices.States;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    public class ClientesCurvaAbcPorTipoMovimentacao : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// These parameter view models are filled through Parametros and read by both
        /// SubTituloRelatorio and ObterRelatorio.
        /// </summary>
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _origensMovimentacoes;
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel6;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRChart xrChart1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;

        /// <summary>
        /// Items are added in the order origin, start date, end date.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ClientesCurvaAbcPorTipoMovimentacao()
        {
            InitializeComponent();
            // Keeps only origins implementing IOrigemSaida or IOrigemDocumentoFiscalSaida for the
            // current system type and MEI flag. Each one is mapped to a code/description pair for
            // the combo box.
            var origensPesquisa = OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Dados, DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI).Where(x => x is IOrigemSaida || x is IOrigemDocumentoFiscalSaida)
                .Select(origem => new CodigoDescricaoDto { Codigo = origem.Codigo, Descricao = origem.Descricao }).ToList();
            _origensMovimentacoes = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Origem das movimentações", Opcoes = origensPesquisa }, "");
            Parametros.Add(_origensMovimentacoes);
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
        }

        public string TituloRelatorio => "Curva ABC de clientes por origem de movimentação";
        /// <summary>
        /// Both dates are shown as dd/MM/yyyy alongside the description of the selected origin.
        /// </summary>
        public string SubTituloRelatorio => string.Format("Filtrado por origem: {0}. De {1:dd/MM/yyyy} até {2:dd/MM/yyyy}", _origensMovimentacoes.ComboBox.ItemSelecionado.Descricao, _dataInicial.DataHora, _dataFinal.DataHora);
        public bool Retrato => false;
        public string DescricaoDetalhada => "Curva ABC de clientes com filtro por origem de movimentação e período.";
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // An event is published on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async System.Threading.Tasks.Task<XtraReport> ObterRelatorio()
        {
            // Uses the parameter values as they are when this runs, so they must be set before
            // calling.
            var resultado = await DadosSistema.GetService().Canal((IPessoaRelatorioModuleService service) => service.ObterCurvaAbcClientesPorTipoTributacao(_origensMovimentacoes.ComboBox.ItemSelecionado, _dataInicial.DataHora, _dataFinal.DataHora));
            DataSource = resultado;
            var list = new List<ClienteCurvaAbcDto>(resultado);
            // This blank-class row has zero percentage and zero position, giving the chart a zero
            // point.
            list.Add(new ClienteCurvaAbcDto { ABC = " ", PercentualAcumulado = 0, Acumulado = 0});
            // Each ABC group becomes one chart point, whose x value is the group's index in key
            // order. For example, keys " ", "A", "B", "C" give x = 0, 1, 2, 3, which fall into the
            // A (0–1), B (1–2) and C (2 and above) strips defined in InitializeComponent.
            list = list.GroupBy(x => x.ABC).OrderBy(x => x.Key).Select((g, i) =>
            {
                // The y value is the PercentualAcumulado of the client with the largest Total in
                // the group.
                var primeiro = g.OrderByDescending(x => x.Total).FirstOrDefault();
                return new ClienteCurvaAbcDto
                {
                    PercentualAcumulado = primeiro.PercentualAcumulado,
                    Acumulado = i,
                    ABC = primeiro.ABC
                };
            }).ToList();
            // Only the chart uses this reduced list. The report's detail rows stay bound to the
            // full service result.
            xrChart1.DataSource = list;
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes are in tenths of a millimetre at 254 dpi. The footer label sums Total with a
        /// running scope over the whole report.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XYDiagram xyDiagram1 = new XYDiagram();
            Strip strip1 = new Strip();
            RectangleGradientFillOptions rectangleGradientFillOptions1 = new RectangleGradientFillOptions();
            Strip strip2 = new Strip();
            RectangleGradientFillOptions rectangleGradientFillOptions2 = new RectangleGradientFillOptions();
            Strip strip3 = new Strip();
            RectangleGradientFillOptions rectangleGradientFillOptions3 = new RectangleGradientFillOptions();
            Series series1 = new Series();
            SplineAreaSeriesView splineAreaSeriesView1 = new SplineAreaSeriesView();
            XRSummary xrSummary2 = new XRSummary();
            Detail = new DetailBand();
            xrLabel19 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrChart1 = new XRChart();
            xrLabel18 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel6 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            GroupFooter1 = new GroupFooterBand();
            xrLabel17 = new XRLabel();
            ((ISupportInitialize)xrChart1).BeginInit();
            ((ISupportInitialize)xyDiagram1).BeginInit();
            ((ISupportInitialize)strip1).BeginInit();
            ((ISupportInitialize)strip2).BeginInit();
            ((ISupportInitialize)strip3).BeginInit();
            ((ISupportInitialize)series1).BeginInit();
            ((ISupportInitialize)splineAreaSeriesView1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel19, xrLabel16, xrLabel15, xrLabel14, xrLabel13, xrLabel12, xrLabel11, xrLabel10, xrLabel9 });
            Detail.Dpi = 254f;
            Detail.Font = new Font("Segoe UI", 10f);
            Detail.HeightF = 50f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Acumulado", "{0:n2}") });
            xrLabel19.Dpi = 254f;
            xrLabel19.LocationFloat = new PointFloat(2225.426f, 0f);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel19.SizeF = new SizeF(260.0002f, 50f);
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrLabel19.Summary = xrSummary1;
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ABC") });
            xrLabel16.Dpi = 254f;
            xrLabel16.LocationFloat = new PointFloat(2666.813f, 0f);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel16.SizeF = new SizeF(103.187f, 50f);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PercentualAcumulado", "{0:n2}") });
            xrLabel15.Dpi = 254f;
            xrLabel15.LocationFloat = new PointFloat(2485.427f, 0f);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel15.SizeF = new SizeF(181.3865f, 50f);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel14.Dpi = 254f;
            xrLabel14.LocationFloat = new PointFloat(1965.426f, 0f);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel14.SizeF = new SizeF(260.0001f, 50f);
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "UltimaVenda", "{0:dd/MM/yyyy}") });
            xrLabel13.Dpi = 254f;
            xrLabel13.LocationFloat = new PointFloat(1707.605f, 0f);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel13.SizeF = new SizeF(257.8217f, 50f);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Telefone") });
            xrLabel12.Dpi = 254f;
            xrLabel12.LocationFloat = new PointFloat(1410.683f, 0f);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel12.SizeF = new SizeF(296.9213f, 50f);
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Uf") });
            xrLabel11.Dpi = 254f;
            xrLabel11.LocationFloat = new PointFloat(1322.489f, 0f);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel11.SizeF = new SizeF(88.19434f, 50f);
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Cidade") });
            xrLabel10.Dpi = 254f;
            xrLabel10.LocationFloat = new PointFloat(925.6139f, 0f);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel10.SizeF = new SizeF(396.8751f, 50f);
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Nome") });
            xrLabel9.Dpi = 254f;
            xrLabel9.LocationFloat = new PointFloat(0f, 0f);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel9.SizeF = new SizeF(925.6139f, 50f);
            xrLabel9.WordWrap = false;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 0f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 0f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1, xrLabel7, xrChart1, xrLabel18, xrLabel8, xrLabel6 });
            GroupHeader1.Dpi = 254f;
            GroupHeader1.Font = new Font("Segoe UI", 12f);
            GroupHeader1.HeightF = 817.5625f;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.Dpi = 254f;
            xrLabel5.LocationFloat = new PointFloat(1707.605f, 756.7083f);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel5.SizeF = new SizeF(257.8215f, 58.42004f);
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Última venda";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Dpi = 254f;
            xrLabel4.LocationFloat = new PointFloat(1410.683f, 756.7083f);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel4.SizeF = new SizeF(296.9213f, 58.42004f);
            xrLabel4.Text = "Telefone";
            // 
            // xrLabel3
            // 
            xrLabel3.Dpi = 254f;
            xrLabel3.LocationFloat = new PointFloat(1322.489f, 756.7083f);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel3.SizeF = new SizeF(88.19434f, 58.42004f);
            xrLabel3.Text = "UF";
            // 
            // xrLabel2
            // 
            xrLabel2.Dpi = 254f;
            xrLabel2.LocationFloat = new PointFloat(925.6139f, 756.7083f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel2.SizeF = new SizeF(396.8751f, 58.42004f);
            xrLabel2.Text = "Cidade";
            // 
            // xrLabel1
            // 
            xrLabel1.Dpi = 254f;
            xrLabel1.LocationFloat = new PointFloat(0f, 756.7083f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel1.SizeF = new SizeF(925.6141f, 58.42f);
            xrLabel1.Text = "Nome";
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254f;
            xrLabel7.LocationFloat = new PointFloat(2485.427f, 756.7083f);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel7.SizeF = new SizeF(181.3865f, 58.42004f);
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "% Acum.";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrChart1
            // 
            xrChart1.AutoLayout = true;
            xrChart1.BorderColor = Color.Black;
            xrChart1.Borders = BorderSide.None;
            strip1.AxisLabelText = "A";
            strip1.Color = Color.FromArgb(146, 208, 80);
            strip1.FillStyle.FillMode = FillMode.Gradient;
            rectangleGradientFillOptions1.GradientMode = RectangleGradientMode.BottomToTop;
            strip1.FillStyle.Options = rectangleGradientFillOptions1;
            strip1.MaxLimit.AxisValueSerializable = "1";
            strip1.MinLimit.AxisValueSerializable = "0";
            strip1.Name = "A";
            strip1.ShowAxisLabel = true;
            strip2.AxisLabelText = "B";
            strip2.Color = Color.FromArgb(146, 205, 220);
            strip2.FillStyle.FillMode = FillMode.Gradient;
            rectangleGradientFillOptions2.GradientMode = RectangleGradientMode.BottomToTop;
            strip2.FillStyle.Options = rectangleGradientFillOptions2;
            strip2.MaxLimit.AxisValueSerializable = "2";
            strip2.MinLimit.AxisValueSerializable = "1";
            strip2.Name = "B";
            strip2.ShowAxisLabel = true;
            strip3.AxisLabelText = "C";
            strip3.Color = Color.FromArgb(250, 192, 143);
            strip3.FillStyle.FillMode = FillMode.Gradient;
            rectangleGradientFillOptions3.GradientMode = RectangleGradientMode.BottomToTop;
            strip3.FillStyle.Options = rectangleGradientFillOptions3;
            strip3.MaxLimit.Enabled = false;
            strip3.MinLimit.AxisValueSerializable = "2";
            strip3.Name = "C";
            strip3.ShowAxisLabel = true;
            xyDiagram1.AxisX.Strips.AddRange(new Strip[] { strip1, strip2, strip3 });
            xyDiagram1.AxisX.Visibility = DefaultBoolean.True;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = false;
            xyDiagram1.AxisX.WholeRange.SideMarginsValue = 0d;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.DefaultPane.EnableAxisXScrolling = DefaultBoolean.False;
            xyDiagram1.DefaultPane.EnableAxisXZooming = DefaultBoolean.False;
            xyDiagram1.DefaultPane.EnableAxisYScrolling = DefaultBoolean.False;
            xyDiagram1.DefaultPane.EnableAxisYZooming = DefaultBoolean.False;
            xrChart1.Diagram = xyDiagram1;
            xrChart1.Dpi = 254f;
            xrChart1.Legend.Visibility = DefaultBoolean.False;
            xrChart1.LocationFloat = new PointFloat(0f, 0f);
            xrChart1.Name = "xrChart1";
            series1.ArgumentDataMember = "Acumulado";
            series1.LabelsVisibility = DefaultBoolean.False;
            series1.Name = "Series 1";
            series1.ValueDataMembersSerializable = "PercentualAcumulado";
            series1.View = splineAreaSeriesView1;
            xrChart1.SeriesSerializable = new Series[] { series1 };
            xrChart1.SizeF = new SizeF(2770f, 746.125f);
            // 
            // xrLabel18
            // 
            xrLabel18.Dpi = 254f;
            xrLabel18.LocationFloat = new PointFloat(2225.427f, 756.7084f);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel18.SizeF = new SizeF(260f, 58.41999f);
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Acumulado";
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.Dpi = 254f;
            xrLabel8.LocationFloat = new PointFloat(2666.813f, 756.7084f);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel8.SizeF = new SizeF(103.1875f, 58.42f);
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "ABC";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel6
            // 
            xrLabel6.Dpi = 254f;
            xrLabel6.LocationFloat = new PointFloat(1965.426f, 756.7084f);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel6.SizeF = new SizeF(260f, 58.41999f);
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Total Vendas";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(ClienteCurvaAbcDto);
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel17 });
            GroupFooter1.Dpi = 254f;
            GroupFooter1.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
            GroupFooter1.HeightF = 68.4617f;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.Top;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel17.Dpi = 254f;
            xrLabel17.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
            xrLabel17.LocationFloat = new PointFloat(1965.426f, 10.0417f);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel17.SizeF = new SizeF(260.0001f, 58.42f);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Report;
            xrLabel17.Summary = xrSummary2;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // ClientesCurvaAbcPorTipoMovimentacao
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1 });
            DataSource = bindingSource1;
            Dpi = 254f;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 4318;
            PageWidth = 2770;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)strip1).EndInit();
            ((ISupportInitialize)strip2).EndInit();
            ((ISupportInitialize)strip3).EndInit();
            ((ISupportInitialize)xyDiagram1).EndInit();
            ((ISupportInitialize)splineAreaSeriesView1).EndInit();
            ((ISupportInitialize)series1).EndInit();
            ((ISupportInitialize)xrChart1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
