/*
 * Builds a landscape DevExpress report of outgoing movements grouped by convênio. The constructor
 * creates the parameter view models and adds them to Parametros, which callers fill in.
 * ObterRelatorio then reads those values, fetches MovimentacaoPorConvenioDto rows through the
 * service channel, sets them as DataSource and shows or hides bands to match the chosen options.
 * InitializeComponent lays out a row per convênio group (GroupHeader2 on ConvenioDocumento), a
 * nested DetailReport over Movimentacoes with an inner detailItens over Movimentacoes.Itens, and
 * group and report totals.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class MovimentacoesPorConvenio : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Created for every instance but added to Parametros only when DadosSistema.IsMatrizFilial
        /// and IsMatriz are both true; otherwise its Valor stays false, so the service receives
        /// false and GroupHeaderEmpresa stays hidden.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        /// <summary>
        /// Its Referencia is the convênio filter sent to the service; when it is null or empty,
        /// ObterRelatorio also shows ReportFooter's report-wide totals.
        /// </summary>
        private readonly SelecaoValidacaoViewModel<PessoaDto> _pessoa;
        /// <summary>
        /// Defaults to true, so items print unless the user clears it.
        /// </summary>
        private readonly BoleanoViewModel _exibirItens;
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel10;
        private DetailReportBand DetailReport;
        /// <summary>
        /// Holds PanelDetalheMovimentacao as a heading above each movement, with SubBand1 printing
        /// the movement's values under it.
        /// </summary>
        private DetailBand Detail1;
        private DetailReportBand detailItens;
        private DetailBand Detail2;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel xrLabel46;
        private GroupHeaderBand GroupHeaderEmpresa;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel43;
        private XRLabel xrLabel42;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel48;
        /// <summary>
        /// Has no group fields; it prints the movement column headings when items are hidden, in
        /// place of the per-movement panel.
        /// </summary>
        private GroupHeaderBand GroupHeaderMovimentacao;
        private XRLabel xrLabel12;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel53;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel xrLabel56;
        private XRLabel xrLabel57;
        private XRLabel xrLabel58;
        private XRLabel xrLabel59;
        private XRLabel xrLabel60;
        private XRLabel xrLabel61;
        private SubBand SubBand1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRPanel PanelDetalheMovimentacao;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel63;
        private XRLabel xrLabel64;
        private XRLabel xrLabel67;

        /// <summary>
        /// Callers show the parameters in the order the constructor adds them.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public MovimentacoesPorConvenio()
        {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");

            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
                Parametros.Add(_consolidado);

            // The validator accepts only a person whose Juridica.Convenio is not a
            // ConvenioDtoNull.
            _pessoa = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Convênio" }, "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(x => !x.Juridica.Convenio.Is<ConvenioDtoNull>(), "Selecione uma pessoa do tipo 'Convênio'!", TipoPessoaCadastro.Convenio, System.Windows.HorizontalAlignment.Center), true);
            Parametros.Add(_pessoa);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            _exibirItens = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir itens", Valor = true }, "");
            Parametros.Add(_exibirItens);
        }

        public string TituloRelatorio
        {
            get { return "Movimentações por convênio"; }
        }

        public string SubTituloRelatorio
        {
            get { return $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}"; }
        }

        /// <summary>
        /// False matches the Landscape = true page set in InitializeComponent.
        /// </summary>
        public bool Retrato { get { return false; } }

        public string DescricaoDetalhada
        {
            get { return "Relação de movimentações por convênio com filtro por período. Se o convênio não for informado, todos serão listados."; }
        }

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Replaces the design-time bindingSource1 with the service result, so this must run
            // after the parameters are filled.
            DataSource = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<MovimentacaoPorConvenioDto>>>(
                async (service) => await service.ObterMovimentacoesPorConvenio(_dataInicial.DataHora, _dataFinal.DataHora, _pessoa.Referencia, _consolidado.Valor));

            // With items shown, each movement repeats its own heading panel above the items that
            // follow it. With items hidden, the panel is hidden and Detail1 gets height 0. Only
            // SubBand1's rows then print, under a single GroupHeaderMovimentacao heading.
            detailItens.Visible = _exibirItens.Valor;
            // Report-wide totals appear only when no convênio is chosen; with one convênio,
            // GroupFooter2 already gives its totals.
            ReportFooter.Visible = string.IsNullOrEmpty(_pessoa.Referencia);
            GroupHeaderEmpresa.Visible = _consolidado.Valor;
            GroupHeaderMovimentacao.Visible = !_exibirItens.Valor;
            PanelDetalheMovimentacao.Visible = _exibirItens.Valor;
            Detail1.Height = _exibirItens.Valor ? 60 : 0;
            
            // Returns this same instance, so each call re-queries and re-applies visibility on it.
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns bindingSource1, so disposing it releases the binding source too.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The page is custom-sized at 2770 by 2100 tenths of a millimetre with zero margins. Group
        /// footers sum with running Group summaries formatted n2. ReportFooter sums with running
        /// Report summaries formatted as currency.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            XRSummary xrSummary8 = new XRSummary();
            XRSummary xrSummary9 = new XRSummary();
            Detail = new DetailBand();
            xrLabel35 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel10 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            PanelDetalheMovimentacao = new XRPanel();
            xrLabel60 = new XRLabel();
            xrLabel54 = new XRLabel();
            xrLabel55 = new XRLabel();
            xrLabel56 = new XRLabel();
            xrLabel57 = new XRLabel();
            xrLabel58 = new XRLabel();
            xrLabel59 = new XRLabel();
            xrLabel53 = new XRLabel();
            xrLabel61 = new XRLabel();
            SubBand1 = new SubBand();
            xrLabel9 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            detailItens = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel33 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel28 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel27 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            GroupFooter1 = new GroupFooterBand();
            xrLabel41 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel39 = new XRLabel();
            GroupHeaderEmpresa = new GroupHeaderBand();
            xrLabel46 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel44 = new XRLabel();
            GroupHeaderMovimentacao = new GroupHeaderBand();
            xrLabel12 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel43 = new XRLabel();
            xrLabel42 = new XRLabel();
            ReportFooter = new ReportFooterBand();
            xrLabel51 = new XRLabel();
            xrLabel50 = new XRLabel();
            xrLabel48 = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            xrLabel63 = new XRLabel();
            xrLabel64 = new XRLabel();
            xrLabel67 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel35, xrLabel34, xrLabel10 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 12F);
            Detail.HeightF = 88F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel35
            // 
            xrLabel35.BorderColor = Color.Black;
            xrLabel35.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel35.Borders = BorderSide.Top;
            xrLabel35.BorderWidth = 1F;
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Telefone") });
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Segoe UI", 13F);
            xrLabel35.LocationFloat = new PointFloat(2262F, 14.41666F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(503F, 71.64913F);
            xrLabel35.StylePriority.UseBorderColor = false;
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseBorderWidth = false;
            xrLabel35.StylePriority.UseFont = false;
            // 
            // xrLabel34
            // 
            xrLabel34.BorderColor = Color.Black;
            xrLabel34.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel34.Borders = BorderSide.Top;
            xrLabel34.BorderWidth = 1F;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Segoe UI", 13F);
            xrLabel34.LocationFloat = new PointFloat(2031.813F, 14.41667F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(230.1868F, 71.64913F);
            xrLabel34.StylePriority.UseBorderColor = false;
            xrLabel34.StylePriority.UseBorderDashStyle = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseBorderWidth = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.Text = "Telefone:";
            // 
            // xrLabel10
            // 
            xrLabel10.BorderColor = Color.Black;
            xrLabel10.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel10.Borders = BorderSide.Top;
            xrLabel10.BorderWidth = 1F;
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Cliente") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI", 13F);
            xrLabel10.LocationFloat = new PointFloat(3.354177F, 14.41666F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(2028.459F, 71.64912F);
            xrLabel10.StylePriority.UseBorderColor = false;
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseBorderWidth = false;
            xrLabel10.StylePriority.UseFont = false;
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
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, detailItens, GroupFooter1, GroupHeaderEmpresa, GroupHeaderMovimentacao });
            DetailReport.DataMember = "Movimentacoes";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { PanelDetalheMovimentacao });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Segoe UI", 10F);
            Detail1.HeightF = 74F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            Detail1.SubBands.AddRange(new SubBand[] { SubBand1 });
            // 
            // PanelDetalheMovimentacao
            // 
            PanelDetalheMovimentacao.BorderColor = Color.Black;
            PanelDetalheMovimentacao.BorderDashStyle = BorderDashStyle.Dash;
            PanelDetalheMovimentacao.Borders = BorderSide.Top;
            PanelDetalheMovimentacao.Controls.AddRange(new XRControl[] { xrLabel60, xrLabel54, xrLabel55, xrLabel56, xrLabel57, xrLabel58, xrLabel59, xrLabel53, xrLabel61 });
            PanelDetalheMovimentacao.Dpi = 254F;
            PanelDetalheMovimentacao.LocationFloat = new PointFloat(3F, 0F);
            PanelDetalheMovimentacao.Name = "PanelDetalheMovimentacao";
            PanelDetalheMovimentacao.SizeF = new SizeF(2762F, 72.89581F);
            PanelDetalheMovimentacao.StylePriority.UseBorderColor = false;
            PanelDetalheMovimentacao.StylePriority.UseBorderDashStyle = false;
            PanelDetalheMovimentacao.StylePriority.UseBorders = false;
            // 
            // xrLabel60
            // 
            xrLabel60.Borders = BorderSide.None;
            xrLabel60.Dpi = 254F;
            xrLabel60.Font = new Font("Segoe UI", 12F);
            xrLabel60.LocationFloat = new PointFloat(177.2719F, 13.89579F);
            xrLabel60.Name = "xrLabel60";
            xrLabel60.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel60.SizeF = new SizeF(158.75F, 59.00001F);
            xrLabel60.StylePriority.UseBorders = false;
            xrLabel60.StylePriority.UseFont = false;
            xrLabel60.Text = "Modelo";
            // 
            // xrLabel54
            // 
            xrLabel54.Borders = BorderSide.None;
            xrLabel54.Dpi = 254F;
            xrLabel54.Font = new Font("Segoe UI", 12F);
            xrLabel54.LocationFloat = new PointFloat(1596.105F, 13.89579F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel54.SizeF = new SizeF(256.6461F, 59F);
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.Text = "Total";
            xrLabel54.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel55
            // 
            xrLabel55.Borders = BorderSide.None;
            xrLabel55.Dpi = 254F;
            xrLabel55.Font = new Font("Segoe UI", 12F);
            xrLabel55.LocationFloat = new PointFloat(1291.834F, 13.89579F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel55.SizeF = new SizeF(304.271F, 58.99996F);
            xrLabel55.StylePriority.UseBorders = false;
            xrLabel55.StylePriority.UseFont = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.Text = "Desconto total";
            xrLabel55.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel56
            // 
            xrLabel56.Borders = BorderSide.None;
            xrLabel56.Dpi = 254F;
            xrLabel56.Font = new Font("Segoe UI", 12F);
            xrLabel56.LocationFloat = new PointFloat(1037.835F, 13.89579F);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel56.SizeF = new SizeF(253.9991F, 58.99992F);
            xrLabel56.StylePriority.UseBorders = false;
            xrLabel56.StylePriority.UseFont = false;
            xrLabel56.StylePriority.UseTextAlignment = false;
            xrLabel56.Text = "Valor bruto";
            xrLabel56.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel57
            // 
            xrLabel57.Borders = BorderSide.None;
            xrLabel57.Dpi = 254F;
            xrLabel57.Font = new Font("Segoe UI", 12F);
            xrLabel57.LocationFloat = new PointFloat(677.3344F, 13.89579F);
            xrLabel57.Name = "xrLabel57";
            xrLabel57.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel57.SizeF = new SizeF(360.5002F, 58.99988F);
            xrLabel57.StylePriority.UseBorders = false;
            xrLabel57.StylePriority.UseFont = false;
            xrLabel57.StylePriority.UseTextAlignment = false;
            xrLabel57.Text = "% Desc. convênio";
            xrLabel57.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel58
            // 
            xrLabel58.Borders = BorderSide.None;
            xrLabel58.Dpi = 254F;
            xrLabel58.Font = new Font("Segoe UI", 12F);
            xrLabel58.LocationFloat = new PointFloat(455.0844F, 13.89579F);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel58.SizeF = new SizeF(222.25F, 58.99989F);
            xrLabel58.StylePriority.UseBorders = false;
            xrLabel58.StylePriority.UseFont = false;
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrLabel58.Text = "Efetivação";
            xrLabel58.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel59
            // 
            xrLabel59.Borders = BorderSide.None;
            xrLabel59.Dpi = 254F;
            xrLabel59.Font = new Font("Segoe UI", 12F);
            xrLabel59.LocationFloat = new PointFloat(336.0219F, 13.89579F);
            xrLabel59.Name = "xrLabel59";
            xrLabel59.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel59.SizeF = new SizeF(119.0625F, 59.00001F);
            xrLabel59.StylePriority.UseBorders = false;
            xrLabel59.StylePriority.UseFont = false;
            xrLabel59.Text = "Série";
            // 
            // xrLabel53
            // 
            xrLabel53.Borders = BorderSide.None;
            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new Font("Segoe UI", 12F);
            xrLabel53.LocationFloat = new PointFloat(1936.229F, 13.89581F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new SizeF(806.1257F, 59F);
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.Text = "Tipo de movimentação";
            // 
            // xrLabel61
            // 
            xrLabel61.Borders = BorderSide.None;
            xrLabel61.Dpi = 254F;
            xrLabel61.Font = new Font("Segoe UI", 12F);
            xrLabel61.LocationFloat = new PointFloat(0.3541715F, 13.8958F);
            xrLabel61.Name = "xrLabel61";
            xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel61.SizeF = new SizeF(176.9178F, 59F);
            xrLabel61.StylePriority.UseBorders = false;
            xrLabel61.StylePriority.UseFont = false;
            xrLabel61.Text = "Número";
            // 
            // SubBand1
            // 
            SubBand1.Controls.AddRange(new XRControl[] { xrLabel9, xrLabel20, xrLabel19, xrLabel18, xrLabel17, xrLabel16, xrLabel15, xrLabel14, xrLabel13 });
            SubBand1.Dpi = 254F;
            SubBand1.HeightF = 55.00002F;
            SubBand1.Name = "SubBand1";
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TipoMovimentacao") });
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI", 10F);
            xrLabel9.LocationFloat = new PointFloat(1963.875F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(801.1245F, 55F);
            xrLabel9.StylePriority.UseFont = false;
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total", "{0:n2}") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(1598.751F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(256.646F, 55F);
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalDesconto", "{0:n2}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new PointFloat(1294.48F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(304.2709F, 55F);
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalBruto", "{0:n2}") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new PointFloat(1040.481F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(253.9993F, 54.99999F);
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.DescontoConvenio", "{0:n2}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new PointFloat(679.9805F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(360.5004F, 55.00001F);
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.DataHoraEmissao", "{0:dd/MM/yyyy}") });
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new PointFloat(457.7305F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(222.25F, 55.00001F);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Serie") });
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new PointFloat(338.6678F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(119.0625F, 55.00002F);
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Modelo") });
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new PointFloat(179.9178F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(158.75F, 55.00001F);
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Numero") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new PointFloat(3F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(176.9178F, 54.99999F);
            // 
            // detailItens
            // 
            detailItens.Bands.AddRange(new Band[] { Detail2, GroupHeader1 });
            detailItens.DataMember = "Movimentacoes.Itens";
            detailItens.DataSource = bindingSource1;
            detailItens.Dpi = 254F;
            detailItens.Font = new Font("Segoe UI", 10F);
            detailItens.Level = 0;
            detailItens.Name = "detailItens";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel33, xrLabel32, xrLabel31, xrLabel30, xrLabel29, xrLabel28 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 55F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel33
            // 
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.TotalLiquido", "{0:n2}") });
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new PointFloat(2516F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(249F, 55F);
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel32
            // 
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.TotalDesconto", "{0:n2}") });
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new PointFloat(2262.188F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(253.8125F, 55F);
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel31
            // 
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.PrecoUnitario", "{0:n2}") });
            xrLabel31.Dpi = 254F;
            xrLabel31.LocationFloat = new PointFloat(2008.188F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(254F, 55F);
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel30
            // 
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Quantidade", "{0:n2}") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new PointFloat(1754.188F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(254F, 55F);
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Descricao") });
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new PointFloat(375.7083F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(1378.479F, 55F);
            // 
            // xrLabel28
            // 
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.CodigoInterno") });
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new PointFloat(121.7083F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(254F, 55F);
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel26, xrLabel25, xrLabel24, xrLabel23, xrLabel22, xrLabel21 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI Semibold", 10F);
            GroupHeader1.HeightF = 114F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel27
            // 
            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new PointFloat(2516F, 58.41999F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(249F, 55F);
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Total";
            xrLabel27.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel26
            // 
            xrLabel26.Dpi = 254F;
            xrLabel26.LocationFloat = new PointFloat(2262F, 58.42F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(254F, 55F);
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "Desconto";
            xrLabel26.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel25
            // 
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new PointFloat(2008F, 58.42F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(254F, 55F);
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Preço";
            xrLabel25.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel24
            // 
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(1754F, 58.42F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(254F, 55F);
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Quantidade";
            xrLabel24.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel23
            // 
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new PointFloat(375.7083F, 58.42F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(254F, 55F);
            xrLabel23.Text = "Descrição";
            // 
            // xrLabel22
            // 
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new PointFloat(121.7083F, 58.42F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(254F, 55F);
            xrLabel22.Text = "Código";
            // 
            // xrLabel21
            // 
            xrLabel21.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new PointFloat(121.7083F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(2643.292F, 58.42F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.Text = "Produtos/Serviços";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MovimentacaoPorConvenioDto);
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel41, xrLabel40, xrLabel39 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 12F);
            GroupFooter1.HeightF = 58.42001F;
            GroupFooter1.KeepTogether = true;
            GroupFooter1.Level = 1;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel41
            // 
            xrLabel41.BorderColor = Color.Black;
            xrLabel41.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel41.Borders = BorderSide.Top;
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalBruto") });
            xrLabel41.Dpi = 254F;
            xrLabel41.LocationFloat = new PointFloat(1040.48F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(254.354F, 58.42F);
            xrLabel41.StylePriority.UseBorderColor = false;
            xrLabel41.StylePriority.UseBorderDashStyle = false;
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel41.Summary = xrSummary1;
            xrLabel41.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel40
            // 
            xrLabel40.BorderColor = Color.Black;
            xrLabel40.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel40.Borders = BorderSide.Top;
            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalDesconto") });
            xrLabel40.Dpi = 254F;
            xrLabel40.LocationFloat = new PointFloat(1294.834F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(304.271F, 58.42001F);
            xrLabel40.StylePriority.UseBorderColor = false;
            xrLabel40.StylePriority.UseBorderDashStyle = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel40.Summary = xrSummary2;
            xrLabel40.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel39
            // 
            xrLabel39.BorderColor = Color.Black;
            xrLabel39.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel39.Borders = BorderSide.Top;
            xrLabel39.BorderWidth = 1F;
            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total") });
            xrLabel39.Dpi = 254F;
            xrLabel39.LocationFloat = new PointFloat(1599.105F, 0F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(256.6461F, 58.42001F);
            xrLabel39.StylePriority.UseBorderColor = false;
            xrLabel39.StylePriority.UseBorderDashStyle = false;
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseBorderWidth = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel39.Summary = xrSummary3;
            xrLabel39.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeaderEmpresa
            // 
            GroupHeaderEmpresa.Controls.AddRange(new XRControl[] { xrLabel46, xrLabel45, xrLabel44 });
            GroupHeaderEmpresa.Dpi = 254F;
            GroupHeaderEmpresa.GroupFields.AddRange(new GroupField[] {
                new GroupField("CpfCnpjPessoa", XRColumnSortOrder.Ascending),
                new GroupField("Empresa", XRColumnSortOrder.Ascending) });
            GroupHeaderEmpresa.HeightF = 61F;
            GroupHeaderEmpresa.Level = 1;
            GroupHeaderEmpresa.Name = "GroupHeaderEmpresa";
            // 
            // xrLabel46
            // 
            xrLabel46.BorderColor = Color.Black;
            xrLabel46.Borders = BorderSide.None;
            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Empresa") });
            xrLabel46.Dpi = 254F;
            xrLabel46.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel46.LocationFloat = new PointFloat(711.7304F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(2053.27F, 58.42F);
            xrLabel46.StylePriority.UseBorderColor = false;
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            // 
            // xrLabel45
            // 
            xrLabel45.BorderColor = Color.Black;
            xrLabel45.Borders = BorderSide.None;
            xrLabel45.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.CnpjEmpresa") });
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel45.LocationFloat = new PointFloat(198.4387F, 0F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(513.2917F, 58.42F);
            xrLabel45.StylePriority.UseBorderColor = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            // 
            // xrLabel44
            // 
            xrLabel44.BorderColor = Color.Black;
            xrLabel44.Borders = BorderSide.None;
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel44.LocationFloat = new PointFloat(3.354171F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(195.0845F, 58.42F);
            xrLabel44.StylePriority.UseBorderColor = false;
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.Text = "Empresa:";
            // 
            // GroupHeaderMovimentacao
            // 
            GroupHeaderMovimentacao.Controls.AddRange(new XRControl[] { xrLabel12, xrLabel8, xrLabel7, xrLabel6, xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1 });
            GroupHeaderMovimentacao.Dpi = 254F;
            GroupHeaderMovimentacao.HeightF = 61F;
            GroupHeaderMovimentacao.Name = "GroupHeaderMovimentacao";
            // 
            // xrLabel12
            // 
            xrLabel12.BorderColor = Color.Black;
            xrLabel12.Borders = BorderSide.Bottom;
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 12F);
            xrLabel12.LocationFloat = new PointFloat(1855.397F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(110, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(909.6033F, 59F);
            xrLabel12.StylePriority.UseBorderColor = false;
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.Text = "Tipo de movimentação";
            // 
            // xrLabel8
            // 
            xrLabel8.BorderColor = Color.Black;
            xrLabel8.Borders = BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 12F);
            xrLabel8.LocationFloat = new PointFloat(1598.751F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(256.6461F, 59F);
            xrLabel8.StylePriority.UseBorderColor = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Total";
            xrLabel8.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.BorderColor = Color.Black;
            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 12F);
            xrLabel7.LocationFloat = new PointFloat(1294.48F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(304.271F, 58.99996F);
            xrLabel7.StylePriority.UseBorderColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Desconto total";
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            xrLabel6.BorderColor = Color.Black;
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 12F);
            xrLabel6.LocationFloat = new PointFloat(1040.48F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(253.9991F, 58.99992F);
            xrLabel6.StylePriority.UseBorderColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Valor bruto";
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderColor = Color.Black;
            xrLabel5.Borders = BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 12F);
            xrLabel5.LocationFloat = new PointFloat(679.9802F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(360.5002F, 58.99988F);
            xrLabel5.StylePriority.UseBorderColor = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "% Desc. convênio";
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            xrLabel4.BorderColor = Color.Black;
            xrLabel4.Borders = BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 12F);
            xrLabel4.LocationFloat = new PointFloat(457.7303F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(222.25F, 58.99989F);
            xrLabel4.StylePriority.UseBorderColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Efetivação";
            xrLabel4.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderColor = Color.Black;
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 12F);
            xrLabel3.LocationFloat = new PointFloat(338.6678F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(119.0625F, 59.00001F);
            xrLabel3.StylePriority.UseBorderColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.Text = "Série";
            // 
            // xrLabel2
            // 
            xrLabel2.BorderColor = Color.Black;
            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 12F);
            xrLabel2.LocationFloat = new PointFloat(179.9178F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(158.75F, 59.00001F);
            xrLabel2.StylePriority.UseBorderColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.Text = "Modelo";
            // 
            // xrLabel1
            // 
            xrLabel1.BorderColor = Color.Black;
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 12F);
            xrLabel1.LocationFloat = new PointFloat(3.354177F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(176.5636F, 59F);
            xrLabel1.StylePriority.UseBorderColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "Número";
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel43, xrLabel42 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.Font = new Font("Segoe UI", 14F);
            GroupHeader2.GroupFields.AddRange(new GroupField[] {
                new GroupField("ConvenioDocumento", XRColumnSortOrder.Ascending) });
            GroupHeader2.HeightF = 86.12499F;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.StylePriority.UseFont = false;
            // 
            // xrLabel43
            // 
            xrLabel43.BorderColor = Color.Black;
            xrLabel43.Borders = BorderSide.None;
            xrLabel43.BorderWidth = 1F;
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ConvenioDocumento", "CNPJ: {0}") });
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new Font("Segoe UI Semibold", 14F);
            xrLabel43.LocationFloat = new PointFloat(2008.188F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(761.8129F, 86.12499F);
            xrLabel43.StylePriority.UseBorderColor = false;
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseBorderWidth = false;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.Text = "xrLabel43";
            xrLabel43.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel42
            // 
            xrLabel42.BorderColor = Color.Black;
            xrLabel42.Borders = BorderSide.None;
            xrLabel42.BorderWidth = 1F;
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Convenio", "Convênio: {0}") });
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Segoe UI Semibold", 14F);
            xrLabel42.LocationFloat = new PointFloat(2.646964F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(2005.541F, 86.12499F);
            xrLabel42.StylePriority.UseBorderColor = false;
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseBorderWidth = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.Text = "xrLabel42";
            xrLabel42.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel51, xrLabel50, xrLabel48 });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 61.76215F;
            ReportFooter.Name = "ReportFooter";
            // 
            // xrLabel51
            // 
            xrLabel51.BorderColor = Color.Black;
            xrLabel51.Borders = BorderSide.Top;
            xrLabel51.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total") });
            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel51.LocationFloat = new PointFloat(1599.106F, 0F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new SizeF(256.6453F, 58.42001F);
            xrLabel51.StylePriority.UseBorderColor = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:c2}";
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel51.Summary = xrSummary4;
            xrLabel51.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel50
            // 
            xrLabel50.BorderColor = Color.Black;
            xrLabel50.Borders = BorderSide.Top;
            xrLabel50.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalDesconto") });
            xrLabel50.Dpi = 254F;
            xrLabel50.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel50.LocationFloat = new PointFloat(1294.48F, 0F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new SizeF(304.6259F, 58.42001F);
            xrLabel50.StylePriority.UseBorderColor = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:c2}";
            xrSummary5.Running = SummaryRunning.Report;
            xrLabel50.Summary = xrSummary5;
            xrLabel50.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel48
            // 
            xrLabel48.BorderColor = Color.Black;
            xrLabel48.Borders = BorderSide.Top;
            xrLabel48.BorderWidth = 1F;
            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalBruto") });
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel48.LocationFloat = new PointFloat(1040.48F, 0F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new SizeF(253.9991F, 61.76215F);
            xrLabel48.StylePriority.UseBorderColor = false;
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseBorderWidth = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:c2}";
            xrSummary6.Running = SummaryRunning.Report;
            xrLabel48.Summary = xrSummary6;
            xrLabel48.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { xrLabel63, xrLabel64, xrLabel67 });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.HeightF = 61.76215F;
            GroupFooter2.KeepTogether = true;
            GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel63
            // 
            xrLabel63.BorderColor = Color.Black;
            xrLabel63.Borders = BorderSide.Top;
            xrLabel63.BorderWidth = 1F;
            xrLabel63.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total") });
            xrLabel63.Dpi = 254F;
            xrLabel63.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel63.LocationFloat = new PointFloat(1598.751F, 0F);
            xrLabel63.Name = "xrLabel63";
            xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel63.SizeF = new SizeF(257.0001F, 61.76215F);
            xrLabel63.StylePriority.UseBorderColor = false;
            xrLabel63.StylePriority.UseBorders = false;
            xrLabel63.StylePriority.UseBorderWidth = false;
            xrLabel63.StylePriority.UseFont = false;
            xrLabel63.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:n2}";
            xrSummary7.Running = SummaryRunning.Group;
            xrLabel63.Summary = xrSummary7;
            xrLabel63.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel64
            // 
            xrLabel64.BorderColor = Color.Black;
            xrLabel64.Borders = BorderSide.Top;
            xrLabel64.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalDesconto") });
            xrLabel64.Dpi = 254F;
            xrLabel64.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel64.LocationFloat = new PointFloat(1294.834F, 0F);
            xrLabel64.Name = "xrLabel64";
            xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel64.SizeF = new SizeF(303.9167F, 61.76215F);
            xrLabel64.StylePriority.UseBorderColor = false;
            xrLabel64.StylePriority.UseBorders = false;
            xrLabel64.StylePriority.UseFont = false;
            xrLabel64.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:n2}";
            xrSummary8.Running = SummaryRunning.Group;
            xrLabel64.Summary = xrSummary8;
            xrLabel64.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel67
            // 
            xrLabel67.BorderColor = Color.Black;
            xrLabel67.Borders = BorderSide.Top;
            xrLabel67.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalBruto") });
            xrLabel67.Dpi = 254F;
            xrLabel67.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel67.LocationFloat = new PointFloat(1040.48F, 0F);
            xrLabel67.Name = "xrLabel67";
            xrLabel67.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel67.SizeF = new SizeF(254.3541F, 61.76215F);
            xrLabel67.StylePriority.UseBorderColor = false;
            xrLabel67.StylePriority.UseBorders = false;
            xrLabel67.StylePriority.UseFont = false;
            xrLabel67.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:n2}";
            xrSummary9.Running = SummaryRunning.Group;
            xrLabel67.Summary = xrSummary9;
            xrLabel67.TextAlignment = TextAlignment.TopRight;
            // 
            // MovimentacoesPorConvenio
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport, GroupHeader2, ReportFooter, GroupFooter2 });
            BorderColor = Color.LightGray;
            DataSource = bindingSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2100;
            PageWidth = 2770;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
