/*
 * Builds a sales summary report for a 40-column printer, covering a date range and one fiscal
 * document origin. The constructor adds three parameter view models to Parametros: start date, end
 * date and the origin combo. ObterRelatorio reads those parameters and fetches the data once
 * through the outgoing-movement service. It then hides any sub-report whose collection is empty
 * and binds the single result object as the report's data source. InitializeComponent defines the
 * layout: one detail report band each for Produtos, Servicos, ResumosVendas and Totais, with
 * title, grouping and total labels.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class ResumoVendas40Colunas : XtraReport, IRelatorioParametros40Colunas
    {
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _origensComboBox;
        /// <summary>
        /// Result of the first ObterRelatorio call. Once it is set, later calls reuse it even if
        /// the dates or origin have changed since.
        /// </summary>
        private DadosRelatorioResumoVendasDto _lista;
        /// <summary>
        /// Backing field for Favorito; its setter also publishes an event.
        /// </summary>
        private bool _favorito;

        private IContainer components;
        private DetailBand ListaEspecie;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel20;
        private XRLabel origem;
        private ReportHeaderBand ReportHeader;
        private FormattingRule SeNaoForCartaoNaoMostrar;
        private DetailReportBand produtosIcms;
        private DetailBand Detail;
        private DetailReportBand servicosIss;
        private DetailBand Detail1;
        private DetailReportBand resumoVendas;
        private DetailBand Detail2;
        private DetailReportBand totalizadores;
        private DetailBand Detail3;
        private GroupHeaderBand TituloPagamento;
        private GroupHeaderBand GrupoPagamento;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportFooterBand TotalPagamento;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private GroupHeaderBand TituloTotalizadores;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private GroupHeaderBand GrupoTotalizadores;
        private GroupHeaderBand TituloIss;
        private XRLabel xrLabel16;
        private GroupHeaderBand GrupoIss;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private ReportFooterBand TotalIss;
        private XRLabel xrLabel23;
        private XRLabel xrLabel11;
        private GroupFooterBand TotalIcms;
        private XRLabel xrLabel12;
        private XRLabel xrLabel10;
        private GroupHeaderBand TituloIcms;
        private XRLabel xrLabel24;
        private GroupHeaderBand GrupoIcms;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel1;
        private XRLabel xrLabel21;
        private XRLabel xrLabel19;

        public ResumoVendas40Colunas()
        {
            InitializeComponent();

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // The origin options depend on DadosSistema.IsMEI: two options when it is true, six
            // otherwise. Codigo is the option's own number. Valor is the number, stored as text,
            // that ObterRelatorio converts with ToInt and passes to the service.
            var origens = DadosSistema.IsMEI
                              ? new List<CodigoDescricaoDto>
                                {
                                    new CodigoDescricaoValorDto { Codigo = 1, Descricao = "Registro de venda", Valor = 15.ToString() },
                                    new CodigoDescricaoValorDto { Codigo = 2, Descricao = "Nota fiscal de consumidor eletrônica", Valor = 8.ToString() }
                                }
                              : new List<CodigoDescricaoDto>
                                {
                                    new CodigoDescricaoValorDto { Codigo = 1, Descricao = "Cupom fiscal", Valor = 6.ToString() },
                                    new CodigoDescricaoValorDto { Codigo = 2, Descricao = "Nota fiscal de consumidor eletrônica", Valor = 8.ToString() },
                                    new CodigoDescricaoValorDto { Codigo = 3, Descricao = "Cupom fiscal eletrônico", Valor = 7.ToString() },
                                    new CodigoDescricaoValorDto { Codigo = 4, Descricao = "Nota Fiscal de Serviço", Valor = 12.ToString() },
                                    new CodigoDescricaoValorDto { Codigo = 5, Descricao = "Nota fiscal Eletrônica", Valor = 3.ToString() },
                                    new CodigoDescricaoValorDto { Codigo = 6, Descricao = "Nota fiscal emitida manualmente", Valor = 5.ToString() }
                                };

            // Appended to both lists, so the "all documents" choice (Valor 101) always exists and
            // comes last.
            origens.Add(new CodigoDescricaoValorDto { Codigo = 8, Descricao = "Todos os documentos fiscais de saída", Valor = 101.ToString() });

            _origensComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Origem", Opcoes = origens });
            Parametros.Add(_origensComboBox);

            // Runs after the append above, so the last position holds the "all documents" option.
            _origensComboBox.ComboBox.PosicionarNoUltimo();
        }

        public string TituloRelatorio { get { return "Resumo de vendas - 40 colunas"; } }
        /// <summary>
        /// Formats both chosen dates as day/month/four-digit year, read from the same view models
        /// that ObterRelatorio sends to the service.
        /// </summary>
        public string SubTituloRelatorio { get { return string.Format("Período: {0:dd/MM/yyyy} até {1:dd/MM/yyyy}", _dataInicial.DataHora, _dataFinal.DataHora); } }
        public bool Retrato { get { return true; } }
        public string DescricaoDetalhada { get { return "Exibe o resumo de vendas com impressão em impressora não fiscal 40 colunas."; } }

        /// <summary>
        /// The setter publishes FavoritouRelatorioEvent on every assignment, even when the value
        /// does not change.
        /// </summary>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// The constructor fills this list in a fixed order: start date, end date, then origin.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public async Task<XtraReport> ObterRelatorio()
        {
            if (_lista == null)
            {
                // The selected combo item must be a CodigoDescricaoValorDto with a numeric Valor,
                // because the cast and ToInt run before the service call.
                _lista = await DadosSistema.GetService().Canal((IMovimentacaoSaidaRelatorioModuleService service) =>
                  service.ResumoVendas(_dataInicial.DataHora, _dataFinal.DataHora, _origensComboBox.ComboBox.ItemSelecionado.To<CodigoDescricaoValorDto>().Valor.ToInt()));
            }
            // Recomputed on every call, so the header shows the current combo selection even when
            // _lista was cached earlier.
            origem.Text = _origensComboBox.ComboBox.ItemSelecionado.Descricao;
            // Each sub-report prints only when its collection has at least one element. Otherwise
            // its title and "Total:" bands would print with no rows.
            produtosIcms.Visible = _lista.Produtos.Any();
            servicosIss.Visible = _lista.Servicos.Any();
            resumoVendas.Visible = _lista.ResumosVendas.Any();
            totalizadores.Visible = _lista.Totais.Any();
            // The result is wrapped in a one-element list so the root report iterates once. Each
            // detail report band then reaches its child collection through its DataMember.
            DataSource = new List<DadosRelatorioResumoVendasDto> { _lista };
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
        /// Layout is in tenths of a millimetre at 254 dpi, and the page width of 694 matches the
        /// full width of the title labels. Detail report bands print in Level order: totals (0),
        /// ICMS (1), ISS (2), then payment methods (3). Summaries set to Group running add up Total
        /// or Valor per AliquotaToText or Descricao group, giving one line per group. Summaries set
        /// to Report running give the grand totals in the footers and the totals block.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            var xrSummary2 = new XRSummary();
            var xrSummary3 = new XRSummary();
            var xrSummary4 = new XRSummary();
            var xrSummary5 = new XRSummary();
            var xrSummary6 = new XRSummary();
            var xrSummary7 = new XRSummary();
            var xrSummary8 = new XRSummary();
            var xrSummary9 = new XRSummary();
            var xrSummary10 = new XRSummary();
            var xrSummary11 = new XRSummary();
            ListaEspecie = new DetailBand();
            SeNaoForCartaoNaoMostrar = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrLabel20 = new XRLabel();
            origem = new XRLabel();
            ReportHeader = new ReportHeaderBand();
            produtosIcms = new DetailReportBand();
            Detail = new DetailBand();
            TotalIcms = new GroupFooterBand();
            xrLabel12 = new XRLabel();
            xrLabel10 = new XRLabel();
            TituloIcms = new GroupHeaderBand();
            xrLabel24 = new XRLabel();
            GrupoIcms = new GroupHeaderBand();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            servicosIss = new DetailReportBand();
            Detail1 = new DetailBand();
            TituloIss = new GroupHeaderBand();
            xrLabel16 = new XRLabel();
            GrupoIss = new GroupHeaderBand();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            TotalIss = new ReportFooterBand();
            xrLabel23 = new XRLabel();
            xrLabel11 = new XRLabel();
            resumoVendas = new DetailReportBand();
            Detail2 = new DetailBand();
            TituloPagamento = new GroupHeaderBand();
            xrLabel1 = new XRLabel();
            GrupoPagamento = new GroupHeaderBand();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            TotalPagamento = new ReportFooterBand();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            totalizadores = new DetailReportBand();
            Detail3 = new DetailBand();
            TituloTotalizadores = new GroupHeaderBand();
            xrLabel4 = new XRLabel();
            GrupoTotalizadores = new GroupHeaderBand();
            xrLabel21 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel5 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // ListaEspecie
            // 
            ListaEspecie.Dpi = 254F;
            ListaEspecie.Expanded = false;
            ListaEspecie.Font = new Font("Segoe UI", 10F);
            ListaEspecie.HeightF = 0F;
            ListaEspecie.Name = "ListaEspecie";
            ListaEspecie.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            ListaEspecie.StylePriority.UseFont = false;
            ListaEspecie.TextAlignment = TextAlignment.TopLeft;
            // 
            // SeNaoForCartaoNaoMostrar
            // 
            SeNaoForCartaoNaoMostrar.Condition = "([Codigo] == 1) Or ([Codigo] == 3) Or ([Codigo] == 4)";
            SeNaoForCartaoNaoMostrar.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            SeNaoForCartaoNaoMostrar.Name = "SeNaoForCartaoNaoMostrar";
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 307F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.None;
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(0.0001389863F, 40.92895F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(145.7029F, 45F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Origem:";
            xrLabel20.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // origem
            // 
            origem.Borders = BorderSide.None;
            origem.Dpi = 254F;
            origem.Font = new Font("Segoe UI", 10F);
            origem.LocationFloat = new DevExpress.Utils.PointFloat(145.703F, 40.92895F);
            origem.Name = "origem";
            origem.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            origem.SizeF = new SizeF(548.2968F, 45F);
            origem.StylePriority.UseBorders = false;
            origem.StylePriority.UseFont = false;
            origem.StylePriority.UsePadding = false;
            origem.StylePriority.UseTextAlignment = false;
            origem.Text = "origem";
            origem.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] { xrLabel20, origem });
            ReportHeader.Dpi = 254F;
            ReportHeader.Font = new Font("Segoe UI", 11F);
            ReportHeader.HeightF = 124.9838F;
            ReportHeader.Name = "ReportHeader";
            ReportHeader.StylePriority.UseFont = false;
            // 
            // produtosIcms
            // 
            produtosIcms.Bands.AddRange(new Band[] { Detail, TotalIcms, TituloIcms, GrupoIcms });
            produtosIcms.DataMember = "Produtos";
            produtosIcms.DataSource = bindingSource1;
            produtosIcms.Dpi = 254F;
            produtosIcms.Level = 1;
            produtosIcms.Name = "produtosIcms";
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.Expanded = false;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            // 
            // TotalIcms
            // 
            TotalIcms.Controls.AddRange(new XRControl[] { xrLabel12, xrLabel10 });
            TotalIcms.Dpi = 254F;
            TotalIcms.Expanded = false;
            TotalIcms.HeightF = 79.24165F;
            TotalIcms.Level = 1;
            TotalIcms.Name = "TotalIcms";
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.None;
            xrLabel12.BorderWidth = 0.5F;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.Total") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(388.6675F, 6F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(305.3332F, 59.99998F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseBorderWidth = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:0.00}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel12.Summary = xrSummary1;
            xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.None;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0.001502084F, 6F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(388.6616F, 59.99998F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.Text = "Total:";
            // 
            // TituloIcms
            // 
            TituloIcms.Controls.AddRange(new XRControl[] { xrLabel24 });
            TituloIcms.Dpi = 254F;
            TituloIcms.Expanded = false;
            TituloIcms.HeightF = 75.01717F;
            TituloIcms.Level = 1;
            TituloIcms.Name = "TituloIcms";
            // 
            // xrLabel24
            // 
            xrLabel24.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel24.BorderWidth = 1F;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(0F, 5F);
            xrLabel24.Multiline = true;
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(693.9964F, 59.3727F);
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseBorderWidth = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "ICMS";
            xrLabel24.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // GrupoIcms
            // 
            GrupoIcms.Controls.AddRange(new XRControl[] { xrLabel26, xrLabel25 });
            GrupoIcms.Dpi = 254F;
            GrupoIcms.GroupFields.AddRange(new GroupField[] { new GroupField("AliquotaToText", XRColumnSortOrder.Ascending) });
            GrupoIcms.HeightF = 61.00982F;
            GrupoIcms.Name = "GrupoIcms";
            // 
            // xrLabel26
            // 
            xrLabel26.Borders = BorderSide.None;
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.AliquotaToText") });
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 10F);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.00002F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(489.2039F, 60F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            // 
            // xrLabel25
            // 
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.Total") });
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 10F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(489.2039F, 1.00002F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(204.7914F, 60F);
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:0.00}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel25.Summary = xrSummary2;
            xrLabel25.TextAlignment = TextAlignment.MiddleRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(DadosRelatorioResumoVendasDto);
            // 
            // servicosIss
            // 
            servicosIss.Bands.AddRange(new Band[] { Detail1, TituloIss, GrupoIss, TotalIss });
            servicosIss.DataMember = "Servicos";
            servicosIss.DataSource = bindingSource1;
            servicosIss.Dpi = 254F;
            servicosIss.Level = 2;
            servicosIss.Name = "servicosIss";
            // 
            // Detail1
            // 
            Detail1.Dpi = 254F;
            Detail1.Expanded = false;
            Detail1.HeightF = 1.322957F;
            Detail1.Name = "Detail1";
            // 
            // TituloIss
            // 
            TituloIss.Controls.AddRange(new XRControl[] { xrLabel16 });
            TituloIss.Dpi = 254F;
            TituloIss.Expanded = false;
            TituloIss.HeightF = 79.25397F;
            TituloIss.Level = 1;
            TituloIss.Name = "TituloIss";
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel16.BorderWidth = 1F;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 9F);
            xrLabel16.Multiline = true;
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(693.9998F, 59.37268F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseBorderWidth = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "ISS";
            xrLabel16.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // GrupoIss
            // 
            GrupoIss.Controls.AddRange(new XRControl[] { xrLabel18, xrLabel17 });
            GrupoIss.Dpi = 254F;
            GrupoIss.GroupFields.AddRange(new GroupField[] { new GroupField("AliquotaToText", XRColumnSortOrder.Ascending) });
            GrupoIss.HeightF = 61.6515F;
            GrupoIss.Name = "GrupoIss";
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Servicos.Total") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 10F);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(489.2039F, 1.00002F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(204.7914F, 60.32055F);
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:0.00}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel18.Summary = xrSummary3;
            xrLabel18.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.None;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Servicos.AliquotaToText") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 10F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.00002F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(489.2039F, 60F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            // 
            // TotalIss
            // 
            TotalIss.Controls.AddRange(new XRControl[] { xrLabel23, xrLabel11 });
            TotalIss.Dpi = 254F;
            TotalIss.Expanded = false;
            TotalIss.HeightF = 79.57513F;
            TotalIss.Name = "TotalIss";
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = BorderSide.None;
            xrLabel23.BorderWidth = 0.5F;
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Servicos.Total") });
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(388.6675F, 8F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(305.3332F, 59.99998F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseBorderWidth = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:0.00}";
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel23.Summary = xrSummary4;
            xrLabel23.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.None;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(0.001496147F, 8F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(388.6616F, 59.99998F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.Text = "Total:";
            // 
            // resumoVendas
            // 
            resumoVendas.Bands.AddRange(new Band[] { Detail2, TituloPagamento, GrupoPagamento, TotalPagamento });
            resumoVendas.DataMember = "ResumosVendas";
            resumoVendas.DataSource = bindingSource1;
            resumoVendas.Dpi = 254F;
            resumoVendas.Expanded = false;
            resumoVendas.Level = 3;
            resumoVendas.Name = "resumoVendas";
            // 
            // Detail2
            // 
            Detail2.Dpi = 254F;
            Detail2.Expanded = false;
            Detail2.HeightF = 0F;
            Detail2.Name = "Detail2";
            // 
            // TituloPagamento
            // 
            TituloPagamento.Controls.AddRange(new XRControl[] { xrLabel1 });
            TituloPagamento.Dpi = 254F;
            TituloPagamento.Expanded = false;
            TituloPagamento.HeightF = 79.28864F;
            TituloPagamento.Level = 1;
            TituloPagamento.Name = "TituloPagamento";
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel1.BorderWidth = 1F;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 9F);
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(693.9964F, 59.3727F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseBorderWidth = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "MEIOS DE PAGAMENTO";
            xrLabel1.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // GrupoPagamento
            // 
            GrupoPagamento.Controls.AddRange(new XRControl[] { xrLabel3, xrLabel2 });
            GrupoPagamento.Dpi = 254F;
            GrupoPagamento.Expanded = false;
            GrupoPagamento.GroupFields.AddRange(new GroupField[] { new GroupField("Descricao", XRColumnSortOrder.Ascending) });
            GrupoPagamento.HeightF = 65.48275F;
            GrupoPagamento.Name = "GrupoPagamento";
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumosVendas.Valor") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 10F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(388.6675F, 1.954984F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(302.328F, 60F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:0.00}";
            xrSummary5.Running = SummaryRunning.Group;
            xrLabel3.Summary = xrSummary5;
            xrLabel3.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumosVendas.Descricao", "{0:0.00}") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 10F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0.0015005F, 1.954984F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(388.6624F, 60F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            // 
            // TotalPagamento
            // 
            TotalPagamento.Controls.AddRange(new XRControl[] { xrLabel9, xrLabel8 });
            TotalPagamento.Dpi = 254F;
            TotalPagamento.Expanded = false;
            TotalPagamento.HeightF = 80.55099F;
            TotalPagamento.Name = "TotalPagamento";
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.None;
            xrLabel9.BorderWidth = 0.5F;
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumosVendas.Valor") });
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(388.6631F, 8F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(305.3376F, 59.99998F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseBorderWidth = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:0.00}";
            xrSummary6.Running = SummaryRunning.Report;
            xrLabel9.Summary = xrSummary6;
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.None;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0.001491529F, 8F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(388.6616F, 59.99998F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.Text = "Total:";
            // 
            // totalizadores
            // 
            totalizadores.Bands.AddRange(new Band[] { Detail3, TituloTotalizadores, GrupoTotalizadores });
            totalizadores.DataMember = "Totais";
            totalizadores.DataSource = bindingSource1;
            totalizadores.Dpi = 254F;
            totalizadores.Level = 0;
            totalizadores.Name = "totalizadores";
            // 
            // Detail3
            // 
            Detail3.Dpi = 254F;
            Detail3.Expanded = false;
            Detail3.HeightF = 0F;
            Detail3.Name = "Detail3";
            Detail3.SortFields.AddRange(new GroupField[]
            {
                new GroupField("TotalBruto", XRColumnSortOrder.Ascending),
                new GroupField("TotalLiquido", XRColumnSortOrder.Ascending),
                new GroupField("TotalDesconto", XRColumnSortOrder.Ascending)
            });
            // 
            // TituloTotalizadores
            // 
            TituloTotalizadores.Controls.AddRange(new XRControl[] { xrLabel4 });
            TituloTotalizadores.Dpi = 254F;
            TituloTotalizadores.Expanded = false;
            TituloTotalizadores.HeightF = 77.17884F;
            TituloTotalizadores.Level = 1;
            TituloTotalizadores.Name = "TituloTotalizadores";
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel4.BorderWidth = 1F;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 7F);
            xrLabel4.Multiline = true;
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(693.9998F, 59.37268F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseBorderWidth = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "TOTALIZADORES";
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // GrupoTotalizadores
            // 
            GrupoTotalizadores.Controls.AddRange(new XRControl[] { xrLabel21, xrLabel19, xrLabel13, xrLabel14, xrLabel7, xrLabel6, xrLabel15, xrLabel5 });
            GrupoTotalizadores.Dpi = 254F;
            GrupoTotalizadores.HeightF = 252.1501F;
            GrupoTotalizadores.Name = "GrupoTotalizadores";
            // 
            // xrLabel21
            // 
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Totais.TotalOutrasDespesas") });
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI", 10F);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(388.6675F, 180F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(305.3279F, 60.00003F);
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:0.00}";
            xrSummary7.Running = SummaryRunning.Report;
            xrLabel21.Summary = xrSummary7;
            xrLabel21.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.None;
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 10F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(0.001508646F, 180F);
            xrLabel19.Multiline = true;
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(388.6624F, 60F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.Text = "Acréscimo:";
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.None;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 10F);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel13.Multiline = true;
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(388.6624F, 60F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrSummary8.IgnoreNullValues = true;
            xrLabel13.Summary = xrSummary8;
            xrLabel13.Text = "Venda Líquida:";
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Totais.TotalLiquido") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 10F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(388.6623F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(305.3359F, 60F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:0.00}";
            xrSummary9.Running = SummaryRunning.Report;
            xrLabel14.Summary = xrSummary9;
            xrLabel14.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Totais.TotalBruto") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 10F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(388.6623F, 60.00001F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(305.3358F, 60F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:0.00}";
            xrSummary10.Running = SummaryRunning.Report;
            xrLabel7.Summary = xrSummary10;
            xrLabel7.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel6
            // 
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Totais.TotalDesconto") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 10F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(388.6648F, 120F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(305.3359F, 60.00002F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0:0.00}";
            xrSummary11.Running = SummaryRunning.Report;
            xrLabel6.Summary = xrSummary11;
            xrLabel6.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = BorderSide.None;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 10F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(0F, 60.00001F);
            xrLabel15.Multiline = true;
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(388.6624F, 60F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.Text = "Venda Bruta:";
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 10F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 120F);
            xrLabel5.Multiline = true;
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(388.6624F, 60F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.Text = "Desconto:";
            // 
            // ResumoVendas40Colunas
            // 
            Bands.AddRange(new Band[] { ListaEspecie, TopMargin, BottomMargin, ReportHeader, produtosIcms, servicosIss, resumoVendas, totalizadores });
            BorderWidth = 0.5F;
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] { SeNaoForCartaoNaoMostrar });
            Margins = new Margins(0, 0, 0, 307);
            PageHeight = 2970;
            PageWidth = 694;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
