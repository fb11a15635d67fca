/*
 * Builds a DevExpress report of items sold from one location within a date range, laid out
 * portrait on A4. The constructor creates the filter view models and puts them in Parametros for
 * the caller to present and fill. ObterRelatorio then reads those same view models, calls the
 * outgoing-movement report service and binds the returned ItemMovimentadoDto rows.
 * InitializeComponent lays out one row per item under a company header. Nested detail bands list
 * serials, grades and lots, and a group footer sums quantity, price, discount and total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class ItensVendidosPorLocalizacao : XtraReport, IRelatorioParametros
    {

        private readonly BoleanoViewModel _consolidado;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly SelecaoViewModel<LocalizacaoDto> _localizacao;

        /// <summary>
        /// Owns bindingSource1 and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private BindingSource bindingSource1;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel xrLabel46;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel17;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private DetailReportBand DetailReport3;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader5;
        private DetailReportBand DetailReport4;
        private DetailBand Detail5;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel xrLabel29;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private DetailReportBand DetailReport5;
        private DetailBand Detail6;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel35;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private DetailReportBand DetailReport6;
        private DetailBand Detail7;
        private GroupHeaderBand GroupHeader8;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel14;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;

        /// <summary>
        /// ObterRelatorio reads the private fields, not this list, so the items added here must
        /// stay the same instances as those fields.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ItensVendidosPorLocalizacao()
        {
            InitializeComponent();

            // _consolidado is always created, but only matrix installations add it to Parametros.
            // Elsewhere its Valor stays false and is still sent to the service.
            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, string.Empty);
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            _localizacao = new SelecaoViewModel<LocalizacaoDto>(new SelecaoDto { Titulo = "Localização" }, "LocalizacaoListaView", true);
            Parametros.Add(_localizacao);
        }

        public string TituloRelatorio => "Itens vendidos por localização";

        /// <summary>
        /// Built from the current parameter values at the time it is read, with both dates
        /// formatted as dd/MM/yyyy.
        /// </summary>
        public string SubTituloRelatorio => $"Localização: {_localizacao.DescricaoReferencia}. De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";

        public bool Retrato => true;

        public string DescricaoDetalhada => "Relação de itens vendidos com filtro por localização e período.";

        private bool _favorito;
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // The event is published on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async System.Threading.Tasks.Task<DevExpress.XtraReports.UI.XtraReport> ObterRelatorio()
        {
            // Only the location is checked here; both dates go to the service unchecked. A missing
            // reference throws before any service call is made.
            if (string.IsNullOrEmpty(_localizacao.Referencia))
            {
                throw new Exception("Localização não informada.");
            }

            // The service result becomes the report's DataSource, replacing the design-time
            // bindingSource1 set in InitializeComponent. Each call fetches again with the current
            // parameter values.
            DataSource = (await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, System.Threading.Tasks.Task<IEnumerable<ItemMovimentadoDto>>>(service => service.ObterItensVendidosPorLocalizacao(_dataInicial.DataHora, _dataFinal.DataHora, _localizacao.Referencia, _consolidado.Valor))).ToListEmptyWhenNull();
            // Returns this same instance, now holding data, so repeated calls reuse one report
            // object.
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
        /// Bands bind to ItemMovimentadoDto through string paths such as
        /// "Lotes.Grades.Seriais.Serial", so the compiler does not catch a renamed DTO property.
        /// Margins are zero and PageWidth is 827. The rightmost columns start at 726.77 with width
        /// 100, which puts the right edge at about 826.8, just inside the page. Moving or widening
        /// a column therefore needs the others shifted to keep within that width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel1 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.xrLabel46 = new XRLabel();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel15 = new XRLabel();
            this.GroupHeader2 = new GroupHeaderBand();
            this.xrLabel16 = new XRLabel();
            this.DetailReport1 = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.xrLabel18 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.GroupHeader3 = new GroupHeaderBand();
            this.xrLabel17 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.DetailReport2 = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrLabel25 = new XRLabel();
            this.GroupHeader4 = new GroupHeaderBand();
            this.xrLabel24 = new XRLabel();
            this.DetailReport3 = new DetailReportBand();
            this.Detail4 = new DetailBand();
            this.xrLabel30 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.GroupHeader5 = new GroupHeaderBand();
            this.xrLabel26 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            this.DetailReport4 = new DetailReportBand();
            this.Detail5 = new DetailBand();
            this.xrLabel34 = new XRLabel();
            this.GroupHeader6 = new GroupHeaderBand();
            this.xrLabel33 = new XRLabel();
            this.DetailReport5 = new DetailReportBand();
            this.Detail6 = new DetailBand();
            this.xrLabel39 = new XRLabel();
            this.xrLabel40 = new XRLabel();
            this.xrLabel41 = new XRLabel();
            this.GroupHeader7 = new GroupHeaderBand();
            this.xrLabel36 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.xrLabel35 = new XRLabel();
            this.DetailReport6 = new DetailReportBand();
            this.Detail7 = new DetailBand();
            this.xrLabel43 = new XRLabel();
            this.GroupHeader8 = new GroupHeaderBand();
            this.xrLabel42 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel14 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.bindingSource1 = new BindingSource(this.components);
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel1,
            this.xrLabel2,
            this.xrLabel3,
            this.xrLabel5,
            this.xrLabel4});
            this.Detail.Dpi = 100F;
            this.Detail.HeightF = 22.91667F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderColor = Color.Black;
            this.xrLabel1.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.BorderWidth = 2F;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            this.xrLabel1.Dpi = 100F;
            this.xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(441.3551F, 22.83465F);
            this.xrLabel1.StylePriority.UseBorderColor = false;
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderColor = Color.Black;
            this.xrLabel2.Borders = BorderSide.None;
            this.xrLabel2.BorderWidth = 2F;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:n2}")});
            this.xrLabel2.Dpi = 100F;
            this.xrLabel2.LocationFloat = new PointFloat(441.3551F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new SizeF(85.41675F, 22.83465F);
            this.xrLabel2.StylePriority.UseBorderColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseBorderWidth = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.BorderColor = Color.Black;
            this.xrLabel3.Borders = BorderSide.None;
            this.xrLabel3.BorderWidth = 2F;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Preco", "{0:n2}")});
            this.xrLabel3.Dpi = 100F;
            this.xrLabel3.LocationFloat = new PointFloat(526.7717F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new SizeF(100F, 22.83465F);
            this.xrLabel3.StylePriority.UseBorderColor = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseBorderWidth = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BorderColor = Color.Black;
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.BorderWidth = 2F;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Desconto", "{0:n2}")});
            this.xrLabel5.Dpi = 100F;
            this.xrLabel5.LocationFloat = new PointFloat(626.7717F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new SizeF(100F, 22.83465F);
            this.xrLabel5.StylePriority.UseBorderColor = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseBorderWidth = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderColor = Color.Black;
            this.xrLabel4.Borders = BorderSide.None;
            this.xrLabel4.BorderWidth = 2F;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total", "{0:n2}")});
            this.xrLabel4.Dpi = 100F;
            this.xrLabel4.LocationFloat = new PointFloat(726.7717F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new SizeF(100F, 22.83465F);
            this.xrLabel4.StylePriority.UseBorderColor = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseBorderWidth = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 100F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 100F;
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel6,
            this.xrLabel7,
            this.xrLabel8,
            this.xrLabel9,
            this.xrLabel10,
            this.xrLabel44,
            this.xrLabel45,
            this.xrLabel46});
            this.GroupHeader1.Dpi = 100F;
            this.GroupHeader1.HeightF = 47.91667F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.Bottom;
            this.xrLabel6.Dpi = 100F;
            this.xrLabel6.Font = new Font("Segoe UI", 12F);
            this.xrLabel6.LocationFloat = new PointFloat(0.1141663F, 23.5F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new SizeF(441.3547F, 23F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.Text = "Descrição";
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 100F;
            this.xrLabel7.Font = new Font("Segoe UI", 12F);
            this.xrLabel7.LocationFloat = new PointFloat(441.4689F, 23.5F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new SizeF(85.41669F, 23F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Qtd";
            this.xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.Dpi = 100F;
            this.xrLabel8.Font = new Font("Segoe UI", 12F);
            this.xrLabel8.LocationFloat = new PointFloat(526.8859F, 23.5F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new SizeF(100F, 23F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "Preço Venda";
            this.xrLabel8.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = BorderSide.Bottom;
            this.xrLabel9.Dpi = 100F;
            this.xrLabel9.Font = new Font("Segoe UI", 12F);
            this.xrLabel9.LocationFloat = new PointFloat(626.8859F, 23.5F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new SizeF(100F, 23F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Desconto";
            this.xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Bottom;
            this.xrLabel10.Dpi = 100F;
            this.xrLabel10.Font = new Font("Segoe UI", 12F);
            this.xrLabel10.LocationFloat = new PointFloat(726.8859F, 23.5F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new SizeF(100F, 23F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Total";
            this.xrLabel10.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel44
            // 
            this.xrLabel44.Borders = BorderSide.Top;
            this.xrLabel44.Dpi = 100F;
            this.xrLabel44.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel44.LocationFloat = new PointFloat(0.228246F, 0F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel44.SizeF = new SizeF(77.08335F, 23F);
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.Text = "Empresa:";
            // 
            // xrLabel45
            // 
            this.xrLabel45.Borders = BorderSide.Top;
            this.xrLabel45.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CnpjEmpresa")});
            this.xrLabel45.Dpi = 100F;
            this.xrLabel45.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel45.LocationFloat = new PointFloat(77.31161F, 0F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel45.SizeF = new SizeF(202.0833F, 23F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            // 
            // xrLabel46
            // 
            this.xrLabel46.Borders = BorderSide.Top;
            this.xrLabel46.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Empresa")});
            this.xrLabel46.Dpi = 100F;
            this.xrLabel46.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel46.LocationFloat = new PointFloat(279.3949F, 0F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel46.SizeF = new SizeF(547.6051F, 23F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1,
            this.GroupHeader2});
            this.DetailReport.DataMember = "Seriais";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 100F;
            this.DetailReport.Expanded = false;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel15});
            this.Detail1.Dpi = 100F;
            this.Detail1.HeightF = 21.65354F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Seriais.Serial")});
            this.xrLabel15.Dpi = 100F;
            this.xrLabel15.Font = new Font("Segoe UI", 10F);
            this.xrLabel15.LocationFloat = new PointFloat(41.89491F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.SizeF = new SizeF(785.1051F, 21.65354F);
            this.xrLabel15.StylePriority.UseFont = false;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
            this.xrLabel16});
            this.GroupHeader2.Dpi = 100F;
            this.GroupHeader2.HeightF = 23.95833F;
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderColor = Color.LightGray;
            this.xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel16.Borders = BorderSide.Top;
            this.xrLabel16.Dpi = 100F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel16.LocationFloat = new PointFloat(41.89491F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.SizeF = new SizeF(785.1051F, 23F);
            this.xrLabel16.StylePriority.UseBorderColor = false;
            this.xrLabel16.StylePriority.UseBorderDashStyle = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.Text = "Seriais vendidos";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new Band[] {
            this.Detail2,
            this.GroupHeader3,
            this.DetailReport2});
            this.DetailReport1.DataMember = "Grades";
            this.DetailReport1.DataSource = this.bindingSource1;
            this.DetailReport1.Dpi = 100F;
            this.DetailReport1.Expanded = false;
            this.DetailReport1.Level = 1;
            this.DetailReport1.Name = "DetailReport1";
            this.DetailReport1.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] {
            this.xrLabel18,
            this.xrLabel19,
            this.xrLabel20});
            this.Detail2.Dpi = 100F;
            this.Detail2.HeightF = 21.875F;
            this.Detail2.Name = "Detail2";
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Linha")});
            this.xrLabel18.Dpi = 100F;
            this.xrLabel18.LocationFloat = new PointFloat(41.89491F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel18.SizeF = new SizeF(314.9606F, 21.65354F);
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Coluna")});
            this.xrLabel19.Dpi = 100F;
            this.xrLabel19.LocationFloat = new PointFloat(356.8555F, 0F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.SizeF = new SizeF(314.9606F, 21.65354F);
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Quantidade", "{0:n2}")});
            this.xrLabel20.Dpi = 100F;
            this.xrLabel20.LocationFloat = new PointFloat(671.8161F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new SizeF(155.1838F, 21.65354F);
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Controls.AddRange(new XRControl[] {
            this.xrLabel17,
            this.xrLabel21,
            this.xrLabel22,
            this.xrLabel23});
            this.GroupHeader3.Dpi = 100F;
            this.GroupHeader3.HeightF = 47.91667F;
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // xrLabel17
            // 
            this.xrLabel17.BorderColor = Color.LightGray;
            this.xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel17.Borders = BorderSide.Top;
            this.xrLabel17.Dpi = 100F;
            this.xrLabel17.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel17.LocationFloat = new PointFloat(41.89491F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new SizeF(785.1051F, 23F);
            this.xrLabel17.StylePriority.UseBorderColor = false;
            this.xrLabel17.StylePriority.UseBorderDashStyle = false;
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.Text = "Grades vendidas";
            // 
            // xrLabel21
            // 
            this.xrLabel21.Dpi = 100F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel21.LocationFloat = new PointFloat(41.89491F, 22.99999F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new SizeF(144.7917F, 23F);
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "Linha";
            // 
            // xrLabel22
            // 
            this.xrLabel22.Dpi = 100F;
            this.xrLabel22.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel22.LocationFloat = new PointFloat(356.8556F, 22.99999F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel22.SizeF = new SizeF(144.7917F, 23F);
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.Text = "Coluna";
            // 
            // xrLabel23
            // 
            this.xrLabel23.Dpi = 100F;
            this.xrLabel23.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel23.LocationFloat = new PointFloat(737.4165F, 22.99999F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel23.SizeF = new SizeF(89.58337F, 23F);
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "Quantidade";
            this.xrLabel23.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new Band[] {
            this.Detail3,
            this.GroupHeader4});
            this.DetailReport2.DataMember = "Grades.Seriais";
            this.DetailReport2.DataSource = this.bindingSource1;
            this.DetailReport2.Dpi = 100F;
            this.DetailReport2.Expanded = false;
            this.DetailReport2.Level = 0;
            this.DetailReport2.Name = "DetailReport2";
            this.DetailReport2.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] {
            this.xrLabel25});
            this.Detail3.Dpi = 100F;
            this.Detail3.HeightF = 22.91667F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel25
            // 
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Seriais.Serial")});
            this.xrLabel25.Dpi = 100F;
            this.xrLabel25.Font = new Font("Segoe UI", 10F);
            this.xrLabel25.LocationFloat = new PointFloat(84.58707F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new SizeF(742.413F, 21.65354F);
            this.xrLabel25.StylePriority.UseFont = false;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Controls.AddRange(new XRControl[] {
            this.xrLabel24});
            this.GroupHeader4.Dpi = 100F;
            this.GroupHeader4.HeightF = 23.95833F;
            this.GroupHeader4.Name = "GroupHeader4";
            // 
            // xrLabel24
            // 
            this.xrLabel24.BorderColor = Color.LightGray;
            this.xrLabel24.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel24.Borders = BorderSide.Top;
            this.xrLabel24.Dpi = 100F;
            this.xrLabel24.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel24.LocationFloat = new PointFloat(84.58707F, 0F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel24.SizeF = new SizeF(742.413F, 23F);
            this.xrLabel24.StylePriority.UseBorderColor = false;
            this.xrLabel24.StylePriority.UseBorderDashStyle = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.Text = "Seriais de grade vendidos";
            // 
            // DetailReport3
            // 
            this.DetailReport3.Bands.AddRange(new Band[] {
            this.Detail4,
            this.GroupHeader5,
            this.DetailReport4,
            this.DetailReport5});
            this.DetailReport3.DataMember = "Lotes";
            this.DetailReport3.DataSource = this.bindingSource1;
            this.DetailReport3.Dpi = 100F;
            this.DetailReport3.Level = 2;
            this.DetailReport3.Name = "DetailReport3";
            this.DetailReport3.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new XRControl[] {
            this.xrLabel30,
            this.xrLabel31,
            this.xrLabel32});
            this.Detail4.Dpi = 100F;
            this.Detail4.HeightF = 21.65354F;
            this.Detail4.Name = "Detail4";
            // 
            // xrLabel30
            // 
            this.xrLabel30.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Lote")});
            this.xrLabel30.Dpi = 100F;
            this.xrLabel30.LocationFloat = new PointFloat(41.89491F, 0F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new SizeF(299.6884F, 21.65354F);
            // 
            // xrLabel31
            // 
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Validade", "{0:dd/MM/yyyy}")});
            this.xrLabel31.Dpi = 100F;
            this.xrLabel31.LocationFloat = new PointFloat(341.5834F, 0F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel31.SizeF = new SizeF(114.5833F, 21.65354F);
            // 
            // xrLabel32
            // 
            this.xrLabel32.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Quantidade", "{0:n2}")});
            this.xrLabel32.Dpi = 100F;
            this.xrLabel32.LocationFloat = new PointFloat(726.9998F, 0F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel32.SizeF = new SizeF(100F, 21.65354F);
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader5
            // 
            this.GroupHeader5.Controls.AddRange(new XRControl[] {
            this.xrLabel26,
            this.xrLabel27,
            this.xrLabel28,
            this.xrLabel29});
            this.GroupHeader5.Dpi = 100F;
            this.GroupHeader5.HeightF = 45.99998F;
            this.GroupHeader5.Name = "GroupHeader5";
            // 
            // xrLabel26
            // 
            this.xrLabel26.BorderColor = Color.LightGray;
            this.xrLabel26.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel26.Borders = BorderSide.Top;
            this.xrLabel26.Dpi = 100F;
            this.xrLabel26.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel26.LocationFloat = new PointFloat(41.89491F, 0F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel26.SizeF = new SizeF(785.1051F, 23F);
            this.xrLabel26.StylePriority.UseBorderColor = false;
            this.xrLabel26.StylePriority.UseBorderDashStyle = false;
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.Text = "Lotes vendidos";
            // 
            // xrLabel27
            // 
            this.xrLabel27.Dpi = 100F;
            this.xrLabel27.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel27.LocationFloat = new PointFloat(41.89491F, 22.99999F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel27.SizeF = new SizeF(144.7917F, 23F);
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.Text = "Lote";
            // 
            // xrLabel28
            // 
            this.xrLabel28.Dpi = 100F;
            this.xrLabel28.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel28.LocationFloat = new PointFloat(339.7952F, 22.99995F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel28.SizeF = new SizeF(95.83331F, 23.00001F);
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.Text = "Data validade";
            // 
            // xrLabel29
            // 
            this.xrLabel29.Dpi = 100F;
            this.xrLabel29.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel29.LocationFloat = new PointFloat(726.9999F, 22.99999F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel29.SizeF = new SizeF(100F, 23F);
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "Quantidade";
            this.xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport4
            // 
            this.DetailReport4.Bands.AddRange(new Band[] {
            this.Detail5,
            this.GroupHeader6});
            this.DetailReport4.DataMember = "Lotes.Seriais";
            this.DetailReport4.DataSource = this.bindingSource1;
            this.DetailReport4.Dpi = 100F;
            this.DetailReport4.Expanded = false;
            this.DetailReport4.Level = 0;
            this.DetailReport4.Name = "DetailReport4";
            this.DetailReport4.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail5
            // 
            this.Detail5.Controls.AddRange(new XRControl[] {
            this.xrLabel34});
            this.Detail5.Dpi = 100F;
            this.Detail5.HeightF = 100F;
            this.Detail5.Name = "Detail5";
            // 
            // xrLabel34
            // 
            this.xrLabel34.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Seriais.Serial")});
            this.xrLabel34.Dpi = 100F;
            this.xrLabel34.Font = new Font("Segoe UI", 10F);
            this.xrLabel34.LocationFloat = new PointFloat(84.58707F, 0F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel34.SizeF = new SizeF(742.413F, 21.65354F);
            this.xrLabel34.StylePriority.UseFont = false;
            // 
            // GroupHeader6
            // 
            this.GroupHeader6.Controls.AddRange(new XRControl[] {
            this.xrLabel33});
            this.GroupHeader6.Dpi = 100F;
            this.GroupHeader6.HeightF = 23.95833F;
            this.GroupHeader6.Name = "GroupHeader6";
            // 
            // xrLabel33
            // 
            this.xrLabel33.BorderColor = Color.LightGray;
            this.xrLabel33.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel33.Borders = BorderSide.Top;
            this.xrLabel33.Dpi = 100F;
            this.xrLabel33.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel33.LocationFloat = new PointFloat(84.58707F, 0F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel33.SizeF = new SizeF(742.413F, 23F);
            this.xrLabel33.StylePriority.UseBorderColor = false;
            this.xrLabel33.StylePriority.UseBorderDashStyle = false;
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.Text = "Seriais do lote vendidos";
            // 
            // DetailReport5
            // 
            this.DetailReport5.Bands.AddRange(new Band[] {
            this.Detail6,
            this.GroupHeader7,
            this.DetailReport6});
            this.DetailReport5.DataMember = "Lotes.Grades";
            this.DetailReport5.DataSource = this.bindingSource1;
            this.DetailReport5.Dpi = 100F;
            this.DetailReport5.Expanded = false;
            this.DetailReport5.Level = 1;
            this.DetailReport5.Name = "DetailReport5";
            this.DetailReport5.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail6
            // 
            this.Detail6.Controls.AddRange(new XRControl[] {
            this.xrLabel39,
            this.xrLabel40,
            this.xrLabel41});
            this.Detail6.Dpi = 100F;
            this.Detail6.HeightF = 21.875F;
            this.Detail6.Name = "Detail6";
            // 
            // xrLabel39
            // 
            this.xrLabel39.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Linha")});
            this.xrLabel39.Dpi = 100F;
            this.xrLabel39.LocationFloat = new PointFloat(84.58681F, 0F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel39.SizeF = new SizeF(289.9771F, 21.65354F);
            // 
            // xrLabel40
            // 
            this.xrLabel40.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Coluna")});
            this.xrLabel40.Dpi = 100F;
            this.xrLabel40.LocationFloat = new PointFloat(374.5638F, 0F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel40.SizeF = new SizeF(297.2523F, 21.65354F);
            // 
            // xrLabel41
            // 
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Quantidade", "{0:n2}")});
            this.xrLabel41.Dpi = 100F;
            this.xrLabel41.LocationFloat = new PointFloat(671.816F, 0F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel41.SizeF = new SizeF(155.1838F, 21.65354F);
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader7
            // 
            this.GroupHeader7.Controls.AddRange(new XRControl[] {
            this.xrLabel36,
            this.xrLabel37,
            this.xrLabel38,
            this.xrLabel35});
            this.GroupHeader7.Dpi = 100F;
            this.GroupHeader7.HeightF = 47.91667F;
            this.GroupHeader7.Name = "GroupHeader7";
            // 
            // xrLabel36
            // 
            this.xrLabel36.Dpi = 100F;
            this.xrLabel36.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel36.LocationFloat = new PointFloat(82.83518F, 23.91667F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel36.SizeF = new SizeF(144.7917F, 23F);
            this.xrLabel36.StylePriority.UseFont = false;
            this.xrLabel36.Text = "Linha";
            // 
            // xrLabel37
            // 
            this.xrLabel37.Dpi = 100F;
            this.xrLabel37.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel37.LocationFloat = new PointFloat(372.8122F, 23.91667F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel37.SizeF = new SizeF(144.7917F, 23F);
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.Text = "Coluna";
            // 
            // xrLabel38
            // 
            this.xrLabel38.Dpi = 100F;
            this.xrLabel38.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel38.LocationFloat = new PointFloat(735.6647F, 23.91667F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel38.SizeF = new SizeF(89.58337F, 23F);
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.StylePriority.UseTextAlignment = false;
            this.xrLabel38.Text = "Quantidade";
            this.xrLabel38.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel35
            // 
            this.xrLabel35.BorderColor = Color.LightGray;
            this.xrLabel35.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel35.Borders = BorderSide.Top;
            this.xrLabel35.Dpi = 100F;
            this.xrLabel35.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel35.LocationFloat = new PointFloat(82.83518F, 0F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel35.SizeF = new SizeF(742.413F, 23F);
            this.xrLabel35.StylePriority.UseBorderColor = false;
            this.xrLabel35.StylePriority.UseBorderDashStyle = false;
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.Text = "Grades do lote vendidas";
            // 
            // DetailReport6
            // 
            this.DetailReport6.Bands.AddRange(new Band[] {
            this.Detail7,
            this.GroupHeader8});
            this.DetailReport6.DataMember = "Lotes.Grades.Seriais";
            this.DetailReport6.DataSource = this.bindingSource1;
            this.DetailReport6.Dpi = 100F;
            this.DetailReport6.Expanded = false;
            this.DetailReport6.Level = 0;
            this.DetailReport6.Name = "DetailReport6";
            // 
            // Detail7
            // 
            this.Detail7.Controls.AddRange(new XRControl[] {
            this.xrLabel43});
            this.Detail7.Dpi = 100F;
            this.Detail7.HeightF = 21.875F;
            this.Detail7.Name = "Detail7";
            // 
            // xrLabel43
            // 
            this.xrLabel43.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Seriais.Serial")});
            this.xrLabel43.Dpi = 100F;
            this.xrLabel43.Font = new Font("Segoe UI", 10F);
            this.xrLabel43.LocationFloat = new PointFloat(140.1269F, 0F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel43.SizeF = new SizeF(685.1213F, 21.65354F);
            this.xrLabel43.StylePriority.UseFont = false;
            // 
            // GroupHeader8
            // 
            this.GroupHeader8.Controls.AddRange(new XRControl[] {
            this.xrLabel42});
            this.GroupHeader8.Dpi = 100F;
            this.GroupHeader8.HeightF = 23F;
            this.GroupHeader8.Name = "GroupHeader8";
            // 
            // xrLabel42
            // 
            this.xrLabel42.BorderColor = Color.LightGray;
            this.xrLabel42.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel42.Borders = BorderSide.Top;
            this.xrLabel42.Dpi = 100F;
            this.xrLabel42.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel42.LocationFloat = new PointFloat(140.1268F, 0F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel42.SizeF = new SizeF(685.1213F, 23F);
            this.xrLabel42.StylePriority.UseBorderColor = false;
            this.xrLabel42.StylePriority.UseBorderDashStyle = false;
            this.xrLabel42.StylePriority.UseBorders = false;
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.Text = "Seriais de grade vendidos";
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel14,
            this.xrLabel11,
            this.xrLabel12,
            this.xrLabel13});
            this.GroupFooter1.Dpi = 100F;
            this.GroupFooter1.HeightF = 23.00002F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.Top;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            this.xrLabel14.Dpi = 100F;
            this.xrLabel14.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel14.LocationFloat = new PointFloat(441.4689F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new SizeF(85.41669F, 23F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel14.Summary = xrSummary1;
            this.xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.Top;
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PrecoVenda")});
            this.xrLabel11.Dpi = 100F;
            this.xrLabel11.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel11.LocationFloat = new PointFloat(526.8859F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new SizeF(100F, 23F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel11.Summary = xrSummary2;
            this.xrLabel11.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = BorderSide.Top;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Desconto")});
            this.xrLabel12.Dpi = 100F;
            this.xrLabel12.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel12.LocationFloat = new PointFloat(626.8859F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new SizeF(100F, 23F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            this.xrLabel12.Summary = xrSummary3;
            this.xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = BorderSide.Top;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total")});
            this.xrLabel13.Dpi = 100F;
            this.xrLabel13.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.xrLabel13.LocationFloat = new PointFloat(726.8859F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new SizeF(100F, 23F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Group;
            this.xrLabel13.Summary = xrSummary4;
            this.xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ItemMovimentadoDto);
            // 
            // ItensVendidosPorLocalizacao
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.DetailReport,
            this.DetailReport1,
            this.DetailReport3,
            this.GroupFooter1});
            this.DataSource = this.bindingSource1;
            this.Font = new Font("Segoe UI", 10F);
            this.Margins = new Margins(0, 0, 0, 0);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = PaperKind.A4;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
