/*
 * Builds a DevExpress "Resumo financeiro" report over a date range. The constructor registers
 * three user parameters: start date, end date and an Analítico/Sintético type choice.
 * ObterRelatorio queries the module service with those dates and binds the returned
 * ResumoFinanceiroDto rows. Each row prints in the main Detail band, with nested bands for its
 * Itens, Origens and Naturezas. SubTituloRelatorio and the three BeforePrint handlers read the
 * same parameter view models, so these must be filled before the report is fetched and printed.
 */
namespace Otus.Modulo.Relatorios.Reports.ContaMovimentacao
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using Infraestrutura.Interfaces;
    using Infraestrutura.Models;
    using Infraestrutura.ViewModels.Tipos;
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Report.Events;

    /// <summary>
    /// The instance is itself the printed report: ObterRelatorio fills its DataSource and returns
    /// this, so one object carries both the parameters and the layout.
    /// </summary>
    public class ResumoFinanceiro : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Read by SubTituloRelatorio and by all three BeforePrint handlers; its selected Descricao
        /// decides whether the nested bands print.
        /// </summary>
        private readonly ComboBoxViewModel _tiposComboBox;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private bool _favorito;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel21;
        private XRLabel xrLabel31;
        private XRLabel xrLabel22;
        private XRLabel xrLabel32;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private XRLabel xrLabel46;
        private XRLabel xrLabel34;
        private XRLabel xrLabel45;
        private XRLabel xrLabel24;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel26;
        private XRLabel xrLabel33;
        private XRLabel xrLabel27;
        private XRLabel xrLabel35;
        private DetailReportBand bandaItens;
        private DetailBand Detail1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel13;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private XRLabel xrLabel50;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel47;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel53;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel xrLabel56;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel57;
        private XRLabel xrLabel58;
        private DetailReportBand bandaOrigens;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel14;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private DetailReportBand DetailReport4;
        private DetailBand Detail5;
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel15;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel19;
        private DetailReportBand bandaNaturezas;
        private DetailBand Detail6;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private DetailReportBand DetailReport6;
        private DetailBand Detail7;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel20;
        private XRLabel xrLabel23;
        private XRLabel xrLabel25;
        private GroupFooterBand GroupFooter4;
        private XRLabel xrLabel30;
        private FormattingRule totalDesconto;
        private FormattingRule totalFrete;
        private FormattingRule totalJuro;
        private FormattingRule totalMulta;
        private FormattingRule totalOutras;
        private FormattingRule totalProdutos;
        private FormattingRule totalSeguro;
        private FormattingRule totalServico;
        private FormattingRule totalIpi;
        private FormattingRule resumo;
        private FormattingRule lancamentoManual;
        private FormattingRule tipo;
        private XRLabel xrLabel37;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private FormattingRule contas;
        private XRLabel xrLabel38;
        private XRLabel xrLabel41;
        private XRLabel xrLabel39;
        private XRLabel xrLabel36;
        private GroupFooterBand GroupFooter5;
        private XRLabel xrLabel40;
        private FormattingRule item;
        private CalculatedField ordem;
        private CalculatedField ordemNaturezaItens;
        private CalculatedField ordemOrigemItens;
        private XRLine xrLine3;

        /// <summary>
        /// Starts empty and is filled only by the constructor, in the order start date, end date,
        /// type.
        /// </summary>
        public IList<TipoViewModelBase> Parametros
        {
            get;
            protected set;
        } = new List<TipoViewModelBase>();

        public ResumoFinanceiro()
        {
            InitializeComponent();

            // Kept in fields as well as in Parametros so that later code can read DataHora from
            // them.
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // The codes 1 and 2 are never read here; only the Descricao text matters, because the
            // handlers compare it with "Sintético". Changing that text silently disables summary
            // mode.
            var itens = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 1, Descricao = "Analítico" }, new CodigoDescricaoDto { Codigo = 2, Descricao = "Sintético" } };

            _tiposComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo", Opcoes = itens }, string.Empty);
            _tiposComboBox.ComboBox.PosicionarNoPrimeiro();

            Parametros.Add(_tiposComboBox);
        }

        public string TituloRelatorio
        {
            get
            {
                return "Resumo financeiro";
            }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // Both dates are formatted as dd/MM/yyyy, after the selected type's description.
                return $"Tipo: {_tiposComboBox.ComboBox.ItemSelecionado.Descricao} de {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";
            }
        }

        public bool Retrato
        {
            get
            {
                return true;
            }
        }

        public string DescricaoDetalhada
        {
            get
            {
                return "Resumo financeiro contendo movimentações concluídas que geram financeiro, contas recebidas e contas pagas.";
            }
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
                // Publishes a FavoritouRelatorioEvent on every assignment, even when the value is
                // unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The start date is cut to midnight with .Date, while the end date keeps its time. For
            // example, a start of 14:30 becomes 00:00 of that day, so the whole first day is
            // covered. The awaited result replaces the report-level DataSource that
            // InitializeComponent set.
            DataSource = await DadosSistema.GetService().Canal<IContaMovimentacaoRelatorioModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.ResumoFinanceiroDto>>>(
                                    service => service.ObterResumoFinanceiro(_dataInicial.DataHora.Date, _dataFinal.DataHora, false));

            // Returns this same instance, now holding the fetched data, for the caller to print or
            // preview.
            return this;
        }

        /// <summary>
        /// When "Sintético" is selected, this cancels the Itens band for every row, leaving only
        /// the Detail summary lines. Any other choice, such as "Analítico", lets the band print.
        /// The comparison is exact and case-sensitive.
        /// </summary>
        private void bandaItens_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = _tiposComboBox.ComboBox.ItemSelecionado.Descricao.Equals("Sintético");
        }

        /// <summary>
        /// Same rule for the Origens band.
        /// </summary>
        private void bandaOrigens_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = _tiposComboBox.ComboBox.ItemSelecionado.Descricao.Equals("Sintético");
        }

        /// <summary>
        /// Same rule for the Naturezas band.
        /// </summary>
        private void bandaNaturezas_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = _tiposComboBox.ComboBox.ItemSelecionado.Descricao.Equals("Sintético");
        }

        /// <summary>
        /// Disposes the designer container, which owns bindingSource1, before disposing the base
        /// report.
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
        /// Builds the band tree, bindings and rules. The calculated fields ordem, ordemOrigemItens
        /// and ordemNaturezaItens map Tipo to a group sort key: 'Forma de Pagamento' is 1,
        /// 'Espécies' 2, 'Contas' 3, 'Plano de Contas' 4 and 'Centro de Custos' 5. Any other type
        /// gets 0, so it groups first. Detail labels start hidden: product, service, freight,
        /// other, insurance and Ipi totals show only for Entrada or Saida, and Juro and Multa only
        /// for Receber or Pagar. Desconto, and the whole Detail band, hide for LancamentoManual.
        /// Group footers sum per group as currency.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            Detail = new DetailBand();
            xrLabel5 = new XRLabel();
            totalOutras = new FormattingRule();
            xrLabel6 = new XRLabel();
            xrLabel3 = new XRLabel();
            totalFrete = new FormattingRule();
            xrLabel4 = new XRLabel();
            xrLabel26 = new XRLabel();
            totalJuro = new FormattingRule();
            xrLabel33 = new XRLabel();
            xrLabel27 = new XRLabel();
            totalMulta = new FormattingRule();
            xrLabel35 = new XRLabel();
            xrLabel21 = new XRLabel();
            totalProdutos = new FormattingRule();
            xrLabel31 = new XRLabel();
            xrLabel22 = new XRLabel();
            totalServico = new FormattingRule();
            xrLabel32 = new XRLabel();
            xrLabel29 = new XRLabel();
            totalDesconto = new FormattingRule();
            xrLabel28 = new XRLabel();
            xrLabel46 = new XRLabel();
            totalSeguro = new FormattingRule();
            xrLabel34 = new XRLabel();
            totalIpi = new FormattingRule();
            xrLabel45 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            resumo = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bandaItens = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel38 = new XRLabel();
            contas = new FormattingRule();
            xrLabel41 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel7 = new XRLabel();
            tipo = new FormattingRule();
            xrLabel8 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel44 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrLabel43 = new XRLabel();
            xrLabel13 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel48 = new XRLabel();
            xrLabel49 = new XRLabel();
            xrLabel50 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel47 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel51 = new XRLabel();
            xrLabel52 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            lancamentoManual = new FormattingRule();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel54 = new XRLabel();
            xrLabel55 = new XRLabel();
            xrLabel56 = new XRLabel();
            GroupHeader3 = new GroupHeaderBand();
            xrLabel53 = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            xrLabel57 = new XRLabel();
            xrLabel58 = new XRLabel();
            GroupFooter5 = new GroupFooterBand();
            xrLabel40 = new XRLabel();
            item = new FormattingRule();
            bandaOrigens = new DetailReportBand();
            Detail4 = new DetailBand();
            xrLabel9 = new XRLabel();
            xrLabel10 = new XRLabel();
            GroupHeader4 = new GroupHeaderBand();
            xrLabel14 = new XRLabel();
            DetailReport4 = new DetailReportBand();
            Detail5 = new DetailBand();
            xrLabel11 = new XRLabel();
            xrLabel12 = new XRLabel();
            GroupHeader5 = new GroupHeaderBand();
            xrLabel15 = new XRLabel();
            GroupFooter3 = new GroupFooterBand();
            xrLabel19 = new XRLabel();
            bandaNaturezas = new DetailReportBand();
            Detail6 = new DetailBand();
            xrLabel17 = new XRLabel();
            xrLabel18 = new XRLabel();
            GroupHeader6 = new GroupHeaderBand();
            xrLabel16 = new XRLabel();
            DetailReport6 = new DetailReportBand();
            Detail7 = new DetailBand();
            xrLabel23 = new XRLabel();
            xrLabel25 = new XRLabel();
            GroupHeader7 = new GroupHeaderBand();
            xrLabel20 = new XRLabel();
            GroupFooter4 = new GroupFooterBand();
            xrLabel30 = new XRLabel();
            ordem = new CalculatedField();
            ordemNaturezaItens = new CalculatedField();
            ordemOrigemItens = new CalculatedField();
            xrLine3 = new XRLine();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel5, xrLabel6, xrLabel3, xrLabel4, xrLabel26, xrLabel33, xrLabel27, xrLabel35, xrLabel21, xrLabel31, xrLabel22, xrLabel32, xrLabel29, xrLabel28, xrLabel46, xrLabel34, xrLabel45, xrLabel24, xrLabel1, xrLabel2 });
            Detail.Dpi = 100F;
            Detail.FormattingRules.Add(resumo);
            Detail.HeightF = 159.375F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel5.Borders = BorderSide.Bottom;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Outras", "{0:n2}") });
            xrLabel5.Dpi = 100F;
            xrLabel5.Font = new Font("Segoe UI", 9F);
            xrLabel5.FormattingRules.Add(totalOutras);
            xrLabel5.LocationFloat = new PointFloat(567.6341F, 106.124F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new SizeF(145.6529F, 15.74803F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "xrLabel35";
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            xrLabel5.Visible = false;
            // 
            // totalOutras
            // 
            totalOutras.Condition = "[Tipo] == 'Entrada' Or [Tipo] == 'Saida'";
            totalOutras.Formatting.Visible = DefaultBoolean.True;
            totalOutras.Name = "totalOutras";
            // 
            // xrLabel6
            // 
            xrLabel6.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.Dpi = 100F;
            xrLabel6.Font = new Font("Segoe UI", 9F);
            xrLabel6.FormattingRules.Add(totalOutras);
            xrLabel6.LocationFloat = new PointFloat(90.13029F, 105.124F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel6.SizeF = new SizeF(477.5034F, 15.74803F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.Text = "Valor total de Outras Despesas";
            xrLabel6.Visible = false;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.Dpi = 100F;
            xrLabel3.Font = new Font("Segoe UI", 9F);
            xrLabel3.FormattingRules.Add(totalFrete);
            xrLabel3.LocationFloat = new PointFloat(90.13029F, 89.37597F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new SizeF(477.5034F, 15.74802F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.Text = "Valor total do Frete";
            xrLabel3.Visible = false;
            // 
            // totalFrete
            // 
            totalFrete.Condition = "[Tipo] == 'Entrada' Or [Tipo] == 'Saida'";
            totalFrete.Formatting.Visible = DefaultBoolean.True;
            totalFrete.Name = "totalFrete";
            // 
            // xrLabel4
            // 
            xrLabel4.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel4.Borders = BorderSide.Bottom;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Frete", "{0:n2}") });
            xrLabel4.Dpi = 100F;
            xrLabel4.Font = new Font("Segoe UI", 9F);
            xrLabel4.FormattingRules.Add(totalFrete);
            xrLabel4.LocationFloat = new PointFloat(567.634F, 89.37597F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.SizeF = new SizeF(145.653F, 15.74803F);
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "xrLabel33";
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            xrLabel4.Visible = false;
            // 
            // xrLabel26
            // 
            xrLabel26.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel26.Borders = BorderSide.Bottom;
            xrLabel26.Dpi = 100F;
            xrLabel26.Font = new Font("Segoe UI", 9F);
            xrLabel26.FormattingRules.Add(totalJuro);
            xrLabel26.LocationFloat = new PointFloat(90.13029F, 89.8353F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel26.SizeF = new SizeF(477.5037F, 15.74802F);
            xrLabel26.StylePriority.UseBorderDashStyle = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.Text = "Valor total de Juro";
            xrLabel26.Visible = false;
            // 
            // totalJuro
            // 
            totalJuro.Condition = "[Tipo] == 'Receber' Or [Tipo] == 'Pagar'";
            totalJuro.Formatting.Visible = DefaultBoolean.True;
            totalJuro.Name = "totalJuro";
            // 
            // xrLabel33
            // 
            xrLabel33.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel33.Borders = BorderSide.Bottom;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Juro", "{0:n2}") });
            xrLabel33.Dpi = 100F;
            xrLabel33.Font = new Font("Segoe UI", 9F);
            xrLabel33.FormattingRules.Add(totalJuro);
            xrLabel33.LocationFloat = new PointFloat(567.634F, 89.8353F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel33.SizeF = new SizeF(145.6533F, 15.74803F);
            xrLabel33.StylePriority.UseBorderDashStyle = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.TextAlignment = TextAlignment.TopRight;
            xrLabel33.Visible = false;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel27.Borders = BorderSide.Bottom;
            xrLabel27.Dpi = 100F;
            xrLabel27.Font = new Font("Segoe UI", 9F);
            xrLabel27.FormattingRules.Add(totalMulta);
            xrLabel27.LocationFloat = new PointFloat(90.13029F, 105.5833F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel27.SizeF = new SizeF(477.5037F, 15.74803F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.Text = "Valor total de Multa";
            xrLabel27.Visible = false;
            // 
            // totalMulta
            // 
            totalMulta.Condition = "[Tipo] == 'Receber' Or [Tipo] == 'Pagar'";
            totalMulta.Formatting.Visible = DefaultBoolean.True;
            totalMulta.Name = "totalMulta";
            // 
            // xrLabel35
            // 
            xrLabel35.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel35.Borders = BorderSide.Bottom;
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Multa", "{0:n2}") });
            xrLabel35.Dpi = 100F;
            xrLabel35.Font = new Font("Segoe UI", 9F);
            xrLabel35.FormattingRules.Add(totalMulta);
            xrLabel35.LocationFloat = new PointFloat(567.634F, 105.5833F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel35.SizeF = new SizeF(145.6533F, 15.74803F);
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = TextAlignment.TopRight;
            xrLabel35.Visible = false;
            // 
            // xrLabel21
            // 
            xrLabel21.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel21.Borders = BorderSide.Bottom;
            xrLabel21.Dpi = 100F;
            xrLabel21.Font = new Font("Segoe UI", 9F);
            xrLabel21.FormattingRules.Add(totalProdutos);
            xrLabel21.LocationFloat = new PointFloat(90.12997F, 42.1319F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel21.SizeF = new SizeF(477.5041F, 15.74802F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.Text = "Valor total dos Produtos";
            xrLabel21.Visible = false;
            // 
            // totalProdutos
            // 
            totalProdutos.Condition = "[Tipo] == 'Entrada' Or [Tipo] == 'Saida'";
            totalProdutos.Formatting.Visible = DefaultBoolean.True;
            totalProdutos.Name = "totalProdutos";
            // 
            // xrLabel31
            // 
            xrLabel31.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel31.Borders = BorderSide.Bottom;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produto", "{0:n2}") });
            xrLabel31.Dpi = 100F;
            xrLabel31.Font = new Font("Segoe UI", 9F);
            xrLabel31.FormattingRules.Add(totalProdutos);
            xrLabel31.LocationFloat = new PointFloat(567.634F, 42.13189F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel31.SizeF = new SizeF(145.653F, 15.74803F);
            xrLabel31.StylePriority.UseBorderDashStyle = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "xrLabel31";
            xrLabel31.TextAlignment = TextAlignment.TopRight;
            xrLabel31.Visible = false;
            // 
            // xrLabel22
            // 
            xrLabel22.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel22.Borders = BorderSide.Bottom;
            xrLabel22.Dpi = 100F;
            xrLabel22.Font = new Font("Segoe UI", 9F);
            xrLabel22.FormattingRules.Add(totalServico);
            xrLabel22.LocationFloat = new PointFloat(90.12997F, 57.87992F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel22.SizeF = new SizeF(477.5037F, 15.74802F);
            xrLabel22.StylePriority.UseBorderDashStyle = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.Text = "Valor total dos Serviços";
            xrLabel22.Visible = false;
            // 
            // totalServico
            // 
            totalServico.Condition = "[Tipo] == 'Entrada' Or [Tipo] == 'Saida'";
            totalServico.Formatting.Visible = DefaultBoolean.True;
            totalServico.Name = "totalServico";
            // 
            // xrLabel32
            // 
            xrLabel32.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel32.Borders = BorderSide.Bottom;
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Servico", "{0:n2}") });
            xrLabel32.Dpi = 100F;
            xrLabel32.Font = new Font("Segoe UI", 9F);
            xrLabel32.FormattingRules.Add(totalServico);
            xrLabel32.LocationFloat = new PointFloat(567.634F, 57.87991F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel32.SizeF = new SizeF(145.653F, 15.74803F);
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "xrLabel32";
            xrLabel32.TextAlignment = TextAlignment.TopRight;
            xrLabel32.Visible = false;
            // 
            // xrLabel29
            // 
            xrLabel29.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel29.Borders = BorderSide.Bottom;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto", "{0:n2}") });
            xrLabel29.Dpi = 100F;
            xrLabel29.Font = new Font("Segoe UI", 9F);
            xrLabel29.FormattingRules.Add(totalDesconto);
            xrLabel29.LocationFloat = new PointFloat(567.6337F, 73.62794F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel29.SizeF = new SizeF(145.6533F, 15.74803F);
            xrLabel29.StylePriority.UseBorderDashStyle = false;
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "xrLabel29";
            xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // totalDesconto
            // 
            totalDesconto.Condition = "[Tipo] == 'LancamentoManual'";
            totalDesconto.Formatting.Visible = DefaultBoolean.False;
            totalDesconto.Name = "totalDesconto";
            // 
            // xrLabel28
            // 
            xrLabel28.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel28.Borders = BorderSide.Bottom;
            xrLabel28.Dpi = 100F;
            xrLabel28.Font = new Font("Segoe UI", 9F);
            xrLabel28.FormattingRules.Add(totalDesconto);
            xrLabel28.LocationFloat = new PointFloat(90.12998F, 73.62794F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel28.SizeF = new SizeF(477.5037F, 15.74803F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.Text = "Valor total dos Descontos";
            // 
            // xrLabel46
            // 
            xrLabel46.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel46.Borders = BorderSide.Bottom;
            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Seguro", "{0:n2}") });
            xrLabel46.Dpi = 100F;
            xrLabel46.Font = new Font("Segoe UI", 9F);
            xrLabel46.FormattingRules.Add(totalSeguro);
            xrLabel46.LocationFloat = new PointFloat(567.6337F, 120.872F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel46.SizeF = new SizeF(145.6533F, 15.74803F);
            xrLabel46.StylePriority.UseBorderDashStyle = false;
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.Text = "xrLabel34";
            xrLabel46.TextAlignment = TextAlignment.TopRight;
            xrLabel46.Visible = false;
            // 
            // totalSeguro
            // 
            totalSeguro.Condition = "[Tipo] == 'Entrada' Or [Tipo] == 'Saida'";
            totalSeguro.Formatting.Visible = DefaultBoolean.True;
            totalSeguro.Name = "totalSeguro";
            // 
            // xrLabel34
            // 
            xrLabel34.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel34.Borders = BorderSide.Bottom;
            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Ipi", "{0:n2}") });
            xrLabel34.Dpi = 100F;
            xrLabel34.Font = new Font("Segoe UI", 9F);
            xrLabel34.FormattingRules.Add(totalIpi);
            xrLabel34.LocationFloat = new PointFloat(567.634F, 136.6201F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel34.SizeF = new SizeF(145.653F, 15.74803F);
            xrLabel34.StylePriority.UseBorderDashStyle = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "xrLabel34";
            xrLabel34.TextAlignment = TextAlignment.TopRight;
            xrLabel34.Visible = false;
            // 
            // totalIpi
            // 
            totalIpi.Condition = "[Tipo] == 'Entrada' Or [Tipo] == 'Saida'";
            totalIpi.Formatting.Visible = DefaultBoolean.True;
            totalIpi.Name = "totalIpi";
            // 
            // xrLabel45
            // 
            xrLabel45.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel45.Borders = BorderSide.Bottom;
            xrLabel45.Dpi = 100F;
            xrLabel45.Font = new Font("Segoe UI", 9F);
            xrLabel45.FormattingRules.Add(totalSeguro);
            xrLabel45.LocationFloat = new PointFloat(90.12998F, 120.872F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel45.SizeF = new SizeF(477.5037F, 15.74803F);
            xrLabel45.StylePriority.UseBorderDashStyle = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.Text = "Valor total do Seguro";
            xrLabel45.Visible = false;
            // 
            // xrLabel24
            // 
            xrLabel24.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel24.Borders = BorderSide.Bottom;
            xrLabel24.Dpi = 100F;
            xrLabel24.Font = new Font("Segoe UI", 9F);
            xrLabel24.FormattingRules.Add(totalIpi);
            xrLabel24.LocationFloat = new PointFloat(90.12998F, 136.6201F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel24.SizeF = new SizeF(477.5037F, 15.74803F);
            xrLabel24.StylePriority.UseBorderDashStyle = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.Text = "Valor total do Ipi";
            xrLabel24.Visible = false;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.Transparent;
            xrLabel1.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel1.Dpi = 100F;
            xrLabel1.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 0, 0, 0, 100F);
            xrLabel1.SizeF = new SizeF(612.2615F, 31.49606F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "xrLabel18";
            xrLabel1.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.Transparent;
            xrLabel2.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:c2}") });
            xrLabel2.Dpi = 100F;
            xrLabel2.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel2.LocationFloat = new PointFloat(612.2615F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            xrLabel2.SizeF = new SizeF(214.7386F, 31.49606F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = TextAlignment.BottomRight;
            // 
            // resumo
            // 
            resumo.Condition = "[Tipo]=='LancamentoManual'";
            resumo.Formatting.Visible = DefaultBoolean.False;
            resumo.Name = "resumo";
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 1.874987F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bandaItens
            // 
            bandaItens.Bands.AddRange(new Band[] { Detail1, GroupHeader1, DetailReport1, DetailReport2, GroupFooter5 });
            bandaItens.DataMember = "Itens";
            bandaItens.DataSource = bindingSource1;
            bandaItens.Dpi = 100F;
            bandaItens.FormattingRules.Add(item);
            bandaItens.Level = 0;
            bandaItens.Name = "bandaItens";
            bandaItens.ReportPrintOptions.PrintOnEmptyDataSource = false;
            bandaItens.Scripts.OnBeforePrint = "bandaItens_BeforePrint";
            bandaItens.BeforePrint += new PrintEventHandler(bandaItens_BeforePrint);
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLine3, xrLabel38, xrLabel41, xrLabel39, xrLabel36, xrLabel7, xrLabel8 });
            Detail1.Dpi = 100F;
            Detail1.HeightF = 25.68767F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel38
            // 
            xrLabel38.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Descricao") });
            xrLabel38.Dpi = 100F;
            xrLabel38.Font = new Font("Segoe UI", 10F);
            xrLabel38.FormattingRules.Add(contas);
            xrLabel38.LocationFloat = new PointFloat(51.01643F, 1.05332F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel38.SizeF = new SizeF(346.4579F, 18.63173F);
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.Text = "xrLabel38";
            xrLabel38.Visible = false;
            // 
            // contas
            // 
            contas.Condition = "[Itens.Tipo] == 'Contas'";
            contas.Formatting.Visible = DefaultBoolean.True;
            contas.Name = "contas";
            // 
            // xrLabel41
            // 
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Credito", "{0:n2}") });
            xrLabel41.Dpi = 100F;
            xrLabel41.Font = new Font("Segoe UI", 10F);
            xrLabel41.FormattingRules.Add(contas);
            xrLabel41.LocationFloat = new PointFloat(397.3394F, 0.05331039F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel41.SizeF = new SizeF(115.6248F, 19.68504F);
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.Text = "xrLabel41";
            xrLabel41.TextAlignment = TextAlignment.TopRight;
            xrLabel41.Visible = false;
            // 
            // xrLabel39
            // 
            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Debito", "{0:n2}") });
            xrLabel39.Dpi = 100F;
            xrLabel39.Font = new Font("Segoe UI", 10F);
            xrLabel39.FormattingRules.Add(contas);
            xrLabel39.LocationFloat = new PointFloat(512.9642F, 0.05331304F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel39.SizeF = new SizeF(117.9943F, 19.68504F);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "xrLabel39";
            xrLabel39.TextAlignment = TextAlignment.TopRight;
            xrLabel39.Visible = false;
            // 
            // xrLabel36
            // 
            xrLabel36.BackColor = Color.Transparent;
            xrLabel36.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel36.Borders = BorderSide.None;
            xrLabel36.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Total", "{0:c2}") });
            xrLabel36.Dpi = 100F;
            xrLabel36.Font = new Font("Segoe UI", 10F);
            xrLabel36.FormattingRules.Add(contas);
            xrLabel36.LocationFloat = new PointFloat(630.9584F, 0.05331304F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel36.SizeF = new SizeF(124.6699F, 19.68504F);
            xrLabel36.StylePriority.UseBackColor = false;
            xrLabel36.StylePriority.UseBorderDashStyle = false;
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UsePadding = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "xrLabel4";
            xrLabel36.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = Color.Transparent;
            xrLabel7.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel7.Borders = BorderSide.None;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Descricao") });
            xrLabel7.Dpi = 100F;
            xrLabel7.Font = new Font("Segoe UI", 10F);
            xrLabel7.FormattingRules.Add(tipo);
            xrLabel7.LocationFloat = new PointFloat(51.01643F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrLabel7.SizeF = new SizeF(528.3879F, 19.68504F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "xrLabel3";
            xrLabel7.TextAlignment = TextAlignment.BottomLeft;
            // 
            // tipo
            // 
            tipo.Condition = "[Itens.Tipo] == 'Contas'";
            tipo.Formatting.Visible = DefaultBoolean.False;
            tipo.Name = "tipo";
            // 
            // xrLabel8
            // 
            xrLabel8.BackColor = Color.Transparent;
            xrLabel8.BorderDashStyle = BorderDashStyle.Double;
            xrLabel8.Borders = BorderSide.None;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Total", "{0:c2}") });
            xrLabel8.Dpi = 100F;
            xrLabel8.Font = new Font("Segoe UI", 10F);
            xrLabel8.FormattingRules.Add(tipo);
            xrLabel8.LocationFloat = new PointFloat(579.4042F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel8.SizeF = new SizeF(176.2239F, 19.68504F);
            xrLabel8.StylePriority.UseBackColor = false;
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "xrLabel4";
            xrLabel8.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel44, xrLabel37, xrLabel42, xrLabel43, xrLabel13 });
            GroupHeader1.Dpi = 100F;
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("ordem", XRColumnSortOrder.Ascending), new GroupField("Tipo", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 39.58333F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel44
            // 
            xrLabel44.Borders = BorderSide.Bottom;
            xrLabel44.Dpi = 100F;
            xrLabel44.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel44.FormattingRules.Add(contas);
            xrLabel44.LocationFloat = new PointFloat(633.2615F, 3.17831F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel44.SizeF = new SizeF(122.3667F, 33.22671F);
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "Total";
            xrLabel44.TextAlignment = TextAlignment.BottomRight;
            xrLabel44.Visible = false;
            // 
            // xrLabel37
            // 
            xrLabel37.Borders = BorderSide.Bottom;
            xrLabel37.Dpi = 100F;
            xrLabel37.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel37.FormattingRules.Add(contas);
            xrLabel37.LocationFloat = new PointFloat(51.01643F, 3.17831F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel37.SizeF = new SizeF(346.4579F, 33.22671F);
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Valor total dos Lançamentos Manuais nas Contas";
            xrLabel37.TextAlignment = TextAlignment.BottomLeft;
            xrLabel37.Visible = false;
            // 
            // xrLabel42
            // 
            xrLabel42.Borders = BorderSide.Bottom;
            xrLabel42.Dpi = 100F;
            xrLabel42.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel42.FormattingRules.Add(contas);
            xrLabel42.LocationFloat = new PointFloat(397.4396F, 3.17831F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel42.SizeF = new SizeF(115.7014F, 33.22671F);
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.Text = "Crédito";
            xrLabel42.TextAlignment = TextAlignment.BottomRight;
            xrLabel42.Visible = false;
            // 
            // xrLabel43
            // 
            xrLabel43.Borders = BorderSide.Bottom;
            xrLabel43.Dpi = 100F;
            xrLabel43.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel43.FormattingRules.Add(contas);
            xrLabel43.LocationFloat = new PointFloat(513.141F, 3.458341F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel43.SizeF = new SizeF(120.1205F, 33.22671F);
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.Text = "Débito";
            xrLabel43.TextAlignment = TextAlignment.BottomRight;
            xrLabel43.Visible = false;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.Bottom;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Tipo") });
            xrLabel13.Dpi = 100F;
            xrLabel13.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel13.FormattingRules.Add(tipo);
            xrLabel13.LocationFloat = new PointFloat(51.01643F, 17F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel13.SizeF = new SizeF(704.6119F, 19.68504F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UsePadding = false;
            xrLabel13.Text = "xrLabel13";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader2, GroupFooter1 });
            DetailReport1.DataMember = "Itens.PlanosDeConta";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 100F;
            DetailReport1.FormattingRules.Add(lancamentoManual);
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";
            DetailReport1.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel48, xrLabel49, xrLabel50 });
            Detail2.Dpi = 100F;
            Detail2.HeightF = 19.79167F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel48
            // 
            xrLabel48.BackColor = Color.Transparent;
            xrLabel48.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel48.Borders = BorderSide.Bottom;
            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PlanosDeConta.Descricao") });
            xrLabel48.Dpi = 100F;
            xrLabel48.Font = new Font("Segoe UI", 10F);
            xrLabel48.LocationFloat = new PointFloat(49.27753F, 0F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrLabel48.SizeF = new SizeF(426.1968F, 19.68504F);
            xrLabel48.StylePriority.UseBackColor = false;
            xrLabel48.StylePriority.UseBorderDashStyle = false;
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UsePadding = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel49
            // 
            xrLabel49.BackColor = Color.Transparent;
            xrLabel49.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel49.Borders = BorderSide.Bottom;
            xrLabel49.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PlanosDeConta.Credito", "{0:c2}") });
            xrLabel49.Dpi = 100F;
            xrLabel49.Font = new Font("Segoe UI", 10F);
            xrLabel49.LocationFloat = new PointFloat(475.4743F, 0F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel49.SizeF = new SizeF(136.7873F, 19.68504F);
            xrLabel49.StylePriority.UseBackColor = false;
            xrLabel49.StylePriority.UseBorderDashStyle = false;
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UsePadding = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel50
            // 
            xrLabel50.BackColor = Color.Transparent;
            xrLabel50.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel50.Borders = BorderSide.Bottom;
            xrLabel50.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PlanosDeConta.Debito", "{0:c2}") });
            xrLabel50.Dpi = 100F;
            xrLabel50.Font = new Font("Segoe UI", 10F);
            xrLabel50.LocationFloat = new PointFloat(612.2617F, 0F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel50.SizeF = new SizeF(144.7757F, 19.68504F);
            xrLabel50.StylePriority.UseBackColor = false;
            xrLabel50.StylePriority.UseBorderDashStyle = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UsePadding = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel47 });
            GroupHeader2.Dpi = 100F;
            GroupHeader2.HeightF = 19.79167F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel47
            // 
            xrLabel47.Borders = BorderSide.Bottom;
            xrLabel47.Dpi = 100F;
            xrLabel47.Font = new Font("Segoe UI Light", 10F, FontStyle.Bold);
            xrLabel47.LocationFloat = new PointFloat(49.27753F, 0F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel47.SizeF = new SizeF(706.3506F, 19.68504F);
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.Text = "Planos de conta";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel51, xrLabel52 });
            GroupFooter1.Dpi = 100F;
            GroupFooter1.HeightF = 19.79167F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel51
            // 
            xrLabel51.BackColor = Color.Transparent;
            xrLabel51.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel51.Borders = BorderSide.None;
            xrLabel51.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PlanosDeConta.Credito") });
            xrLabel51.Dpi = 100F;
            xrLabel51.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel51.LocationFloat = new PointFloat(475.4743F, 0F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel51.SizeF = new SizeF(136.7872F, 19.68504F);
            xrLabel51.StylePriority.UseBackColor = false;
            xrLabel51.StylePriority.UseBorderDashStyle = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UsePadding = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:c2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel51.Summary = xrSummary1;
            xrLabel51.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel52
            // 
            xrLabel52.BackColor = Color.Transparent;
            xrLabel52.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel52.Borders = BorderSide.None;
            xrLabel52.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PlanosDeConta.Debito") });
            xrLabel52.Dpi = 100F;
            xrLabel52.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel52.LocationFloat = new PointFloat(612.2617F, 0F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel52.SizeF = new SizeF(144.7757F, 19.68504F);
            xrLabel52.StylePriority.UseBackColor = false;
            xrLabel52.StylePriority.UseBorderDashStyle = false;
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UsePadding = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:c2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel52.Summary = xrSummary2;
            xrLabel52.TextAlignment = TextAlignment.BottomRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.ResumoFinanceiroDto);
            // 
            // lancamentoManual
            // 
            lancamentoManual.Condition = "[Tipo]=='LancamentoManual' And [Itens].Count() > 0";
            lancamentoManual.Formatting.Visible = DefaultBoolean.True;
            lancamentoManual.Name = "lancamentoManual";
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] { Detail3, GroupHeader3, GroupFooter2 });
            DetailReport2.DataMember = "Itens.CentrosDeCusto";
            DetailReport2.DataSource = bindingSource1;
            DetailReport2.Dpi = 100F;
            DetailReport2.FormattingRules.Add(lancamentoManual);
            DetailReport2.Level = 1;
            DetailReport2.Name = "DetailReport2";
            DetailReport2.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { xrLabel54, xrLabel55, xrLabel56 });
            Detail3.Dpi = 100F;
            Detail3.HeightF = 19.79167F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel54
            // 
            xrLabel54.BackColor = Color.Transparent;
            xrLabel54.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel54.Borders = BorderSide.Bottom;
            xrLabel54.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CentrosDeCusto.Descricao") });
            xrLabel54.Dpi = 100F;
            xrLabel54.Font = new Font("Segoe UI", 10F);
            xrLabel54.LocationFloat = new PointFloat(49.27753F, 0F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrLabel54.SizeF = new SizeF(426.1968F, 19.68504F);
            xrLabel54.StylePriority.UseBackColor = false;
            xrLabel54.StylePriority.UseBorderDashStyle = false;
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UsePadding = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel55
            // 
            xrLabel55.BackColor = Color.Transparent;
            xrLabel55.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel55.Borders = BorderSide.Bottom;
            xrLabel55.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CentrosDeCusto.Credito", "{0:c2}") });
            xrLabel55.Dpi = 100F;
            xrLabel55.Font = new Font("Segoe UI", 10F);
            xrLabel55.LocationFloat = new PointFloat(475.4743F, 0F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel55.SizeF = new SizeF(136.7872F, 19.68504F);
            xrLabel55.StylePriority.UseBackColor = false;
            xrLabel55.StylePriority.UseBorderDashStyle = false;
            xrLabel55.StylePriority.UseBorders = false;
            xrLabel55.StylePriority.UseFont = false;
            xrLabel55.StylePriority.UsePadding = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel56
            // 
            xrLabel56.BackColor = Color.Transparent;
            xrLabel56.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel56.Borders = BorderSide.Bottom;
            xrLabel56.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CentrosDeCusto.Debito", "{0:c2}") });
            xrLabel56.Dpi = 100F;
            xrLabel56.Font = new Font("Segoe UI", 10F);
            xrLabel56.LocationFloat = new PointFloat(612.2617F, 0F);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel56.SizeF = new SizeF(144.7757F, 19.68504F);
            xrLabel56.StylePriority.UseBackColor = false;
            xrLabel56.StylePriority.UseBorderDashStyle = false;
            xrLabel56.StylePriority.UseBorders = false;
            xrLabel56.StylePriority.UseFont = false;
            xrLabel56.StylePriority.UsePadding = false;
            xrLabel56.StylePriority.UseTextAlignment = false;
            xrLabel56.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader3
            // 
            GroupHeader3.Controls.AddRange(new XRControl[] { xrLabel53 });
            GroupHeader3.Dpi = 100F;
            GroupHeader3.HeightF = 19.79167F;
            GroupHeader3.Name = "GroupHeader3";
            // 
            // xrLabel53
            // 
            xrLabel53.Borders = BorderSide.Bottom;
            xrLabel53.Dpi = 100F;
            xrLabel53.Font = new Font("Segoe UI Light", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel53.LocationFloat = new PointFloat(49.27753F, 0F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel53.SizeF = new SizeF(706.3506F, 19.68504F);
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.Text = "Centros de custo";
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { xrLabel57, xrLabel58 });
            GroupFooter2.Dpi = 100F;
            GroupFooter2.HeightF = 19.79167F;
            GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel57
            // 
            xrLabel57.BackColor = Color.Transparent;
            xrLabel57.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel57.Borders = BorderSide.None;
            xrLabel57.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CentrosDeCusto.Credito") });
            xrLabel57.Dpi = 100F;
            xrLabel57.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel57.LocationFloat = new PointFloat(475.4743F, 0F);
            xrLabel57.Name = "xrLabel57";
            xrLabel57.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel57.SizeF = new SizeF(136.7872F, 19.68504F);
            xrLabel57.StylePriority.UseBackColor = false;
            xrLabel57.StylePriority.UseBorderDashStyle = false;
            xrLabel57.StylePriority.UseBorders = false;
            xrLabel57.StylePriority.UseFont = false;
            xrLabel57.StylePriority.UsePadding = false;
            xrLabel57.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:c2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel57.Summary = xrSummary3;
            xrLabel57.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel58
            // 
            xrLabel58.BackColor = Color.Transparent;
            xrLabel58.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel58.Borders = BorderSide.None;
            xrLabel58.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CentrosDeCusto.Debito") });
            xrLabel58.Dpi = 100F;
            xrLabel58.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel58.LocationFloat = new PointFloat(612.2617F, 0F);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel58.SizeF = new SizeF(144.7757F, 19.68504F);
            xrLabel58.StylePriority.UseBackColor = false;
            xrLabel58.StylePriority.UseBorderDashStyle = false;
            xrLabel58.StylePriority.UseBorders = false;
            xrLabel58.StylePriority.UseFont = false;
            xrLabel58.StylePriority.UsePadding = false;
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:c2}";
            xrSummary4.Running = SummaryRunning.Group;
            xrLabel58.Summary = xrSummary4;
            xrLabel58.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupFooter5
            // 
            GroupFooter5.Controls.AddRange(new XRControl[] { xrLabel40 });
            GroupFooter5.Dpi = 100F;
            GroupFooter5.HeightF = 19.79167F;
            GroupFooter5.Name = "GroupFooter5";
            // 
            // xrLabel40
            // 
            xrLabel40.BackColor = Color.Transparent;
            xrLabel40.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel40.Borders = BorderSide.None;
            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Total") });
            xrLabel40.Dpi = 100F;
            xrLabel40.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel40.LocationFloat = new PointFloat(609.9589F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel40.SizeF = new SizeF(145.6693F, 19.68504F);
            xrLabel40.StylePriority.UseBackColor = false;
            xrLabel40.StylePriority.UseBorderDashStyle = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:c2}";
            xrSummary5.Running = SummaryRunning.Group;
            xrLabel40.Summary = xrSummary5;
            xrLabel40.Text = "xrLabel18";
            xrLabel40.TextAlignment = TextAlignment.BottomRight;
            // 
            // item
            // 
            item.Condition = "[Itens].Count() > 0 And [Tipo]=='LancamentoManual'";
            item.Formatting.Visible = DefaultBoolean.True;
            item.Name = "item";
            // 
            // bandaOrigens
            // 
            bandaOrigens.Bands.AddRange(new Band[] { Detail4, GroupHeader4, DetailReport4 });
            bandaOrigens.DataMember = "Origens";
            bandaOrigens.DataSource = bindingSource1;
            bandaOrigens.Dpi = 100F;
            bandaOrigens.Level = 1;
            bandaOrigens.Name = "bandaOrigens";
            bandaOrigens.ReportPrintOptions.PrintOnEmptyDataSource = false;
            bandaOrigens.BeforePrint += new PrintEventHandler(bandaOrigens_BeforePrint);
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new XRControl[] { xrLabel9, xrLabel10 });
            Detail4.Dpi = 100F;
            Detail4.HeightF = 20.83333F;
            Detail4.Name = "Detail4";
            // 
            // xrLabel9
            // 
            xrLabel9.BackColor = Color.Transparent;
            xrLabel9.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel9.Borders = BorderSide.Bottom;
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origens.Descricao") });
            xrLabel9.Dpi = 100F;
            xrLabel9.Font = new Font("Segoe UI", 10F);
            xrLabel9.LocationFloat = new PointFloat(90.13029F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel9.SizeF = new SizeF(489.2739F, 19.68504F);
            xrLabel9.StylePriority.UseBackColor = false;
            xrLabel9.StylePriority.UseBorderDashStyle = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = Color.Transparent;
            xrLabel10.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel10.Borders = BorderSide.Bottom;
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origens.Total", "{0:c2}") });
            xrLabel10.Dpi = 100F;
            xrLabel10.Font = new Font("Segoe UI", 10F);
            xrLabel10.LocationFloat = new PointFloat(579.4042F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel10.SizeF = new SizeF(177.6331F, 19.68504F);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "xrLabel5";
            xrLabel10.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader4
            // 
            GroupHeader4.Controls.AddRange(new XRControl[] { xrLabel14 });
            GroupHeader4.Dpi = 100F;
            GroupHeader4.HeightF = 22.26836F;
            GroupHeader4.Name = "GroupHeader4";
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Bottom;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origens.Tipo") });
            xrLabel14.Dpi = 100F;
            xrLabel14.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel14.LocationFloat = new PointFloat(49.27753F, 1.999992F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel14.SizeF = new SizeF(707.7598F, 19.68504F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.Text = "xrLabel14";
            // 
            // DetailReport4
            // 
            DetailReport4.Bands.AddRange(new Band[] { Detail5, GroupHeader5, GroupFooter3 });
            DetailReport4.DataMember = "Origens.Itens";
            DetailReport4.DataSource = bindingSource1;
            DetailReport4.Dpi = 100F;
            DetailReport4.Level = 0;
            DetailReport4.Name = "DetailReport4";
            DetailReport4.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail5
            // 
            Detail5.Controls.AddRange(new XRControl[] { xrLabel11, xrLabel12 });
            Detail5.Dpi = 100F;
            Detail5.HeightF = 20.83333F;
            Detail5.Name = "Detail5";
            // 
            // xrLabel11
            // 
            xrLabel11.BackColor = Color.Transparent;
            xrLabel11.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel11.Borders = BorderSide.Bottom;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origens.Itens.Descricao") });
            xrLabel11.Dpi = 100F;
            xrLabel11.Font = new Font("Segoe UI", 10F);
            xrLabel11.LocationFloat = new PointFloat(219.3488F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrLabel11.SizeF = new SizeF(337.1388F, 19.68504F);
            xrLabel11.StylePriority.UseBackColor = false;
            xrLabel11.StylePriority.UseBorderDashStyle = false;
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "xrLabel7";
            xrLabel11.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.BackColor = Color.Transparent;
            xrLabel12.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel12.Borders = BorderSide.Bottom;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origens.Itens.Total", "{0:c2}") });
            xrLabel12.Dpi = 100F;
            xrLabel12.Font = new Font("Segoe UI", 10F);
            xrLabel12.LocationFloat = new PointFloat(556.4876F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel12.SizeF = new SizeF(156.8157F, 19.68504F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseBorderDashStyle = false;
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "xrLabel8";
            xrLabel12.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader5
            // 
            GroupHeader5.Controls.AddRange(new XRControl[] { xrLabel15 });
            GroupHeader5.Dpi = 100F;
            GroupHeader5.GroupFields.AddRange(new GroupField[] { new GroupField("ordemOrigemItens", XRColumnSortOrder.Ascending), new GroupField("Tipo", XRColumnSortOrder.Ascending) });
            GroupHeader5.HeightF = 19.79167F;
            GroupHeader5.Name = "GroupHeader5";
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origens.Itens.Tipo") });
            xrLabel15.Dpi = 100F;
            xrLabel15.Font = new Font("Segoe UI", 10F, FontStyle.Italic);
            xrLabel15.LocationFloat = new PointFloat(181.1673F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel15.SizeF = new SizeF(575.87F, 19.68504F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.Text = "xrLabel15";
            // 
            // GroupFooter3
            // 
            GroupFooter3.Controls.AddRange(new XRControl[] { xrLabel19 });
            GroupFooter3.Dpi = 100F;
            GroupFooter3.HeightF = 19.79167F;
            GroupFooter3.Name = "GroupFooter3";
            // 
            // xrLabel19
            // 
            xrLabel19.BackColor = Color.Transparent;
            xrLabel19.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel19.Borders = BorderSide.None;
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Origens.Itens.Total") });
            xrLabel19.Dpi = 100F;
            xrLabel19.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel19.LocationFloat = new PointFloat(567.6341F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel19.SizeF = new SizeF(145.6693F, 19.68504F);
            xrLabel19.StylePriority.UseBackColor = false;
            xrLabel19.StylePriority.UseBorderDashStyle = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:c2}";
            xrSummary6.Running = SummaryRunning.Group;
            xrLabel19.Summary = xrSummary6;
            xrLabel19.Text = "xrLabel19";
            xrLabel19.TextAlignment = TextAlignment.BottomRight;
            // 
            // bandaNaturezas
            // 
            bandaNaturezas.Bands.AddRange(new Band[] { Detail6, GroupHeader6, DetailReport6 });
            bandaNaturezas.DataMember = "Naturezas";
            bandaNaturezas.DataSource = bindingSource1;
            bandaNaturezas.Dpi = 100F;
            bandaNaturezas.Level = 2;
            bandaNaturezas.Name = "bandaNaturezas";
            bandaNaturezas.ReportPrintOptions.PrintOnEmptyDataSource = false;
            bandaNaturezas.BeforePrint += new PrintEventHandler(bandaNaturezas_BeforePrint);
            // 
            // Detail6
            // 
            Detail6.Controls.AddRange(new XRControl[] { xrLabel17, xrLabel18 });
            Detail6.Dpi = 100F;
            Detail6.HeightF = 20.83333F;
            Detail6.Name = "Detail6";
            // 
            // xrLabel17
            // 
            xrLabel17.BackColor = Color.Transparent;
            xrLabel17.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel17.Borders = BorderSide.Bottom;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Naturezas.Descricao") });
            xrLabel17.Dpi = 100F;
            xrLabel17.Font = new Font("Segoe UI", 10F);
            xrLabel17.LocationFloat = new PointFloat(81.77354F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrLabel17.SizeF = new SizeF(497.6306F, 19.68504F);
            xrLabel17.StylePriority.UseBackColor = false;
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UsePadding = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "xrLabel10";
            xrLabel17.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel18
            // 
            xrLabel18.BackColor = Color.Transparent;
            xrLabel18.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Naturezas.Total", "{0:c2}") });
            xrLabel18.Dpi = 100F;
            xrLabel18.Font = new Font("Segoe UI", 10F);
            xrLabel18.LocationFloat = new PointFloat(579.4042F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel18.SizeF = new SizeF(177.6332F, 19.68504F);
            xrLabel18.StylePriority.UseBackColor = false;
            xrLabel18.StylePriority.UseBorderDashStyle = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "xrLabel9";
            xrLabel18.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader6
            // 
            GroupHeader6.Controls.AddRange(new XRControl[] { xrLabel16 });
            GroupHeader6.Dpi = 100F;
            GroupHeader6.HeightF = 19.68504F;
            GroupHeader6.Name = "GroupHeader6";
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = BorderSide.Bottom;
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Naturezas.Tipo") });
            xrLabel16.Dpi = 100F;
            xrLabel16.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel16.LocationFloat = new PointFloat(49.27753F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel16.SizeF = new SizeF(707.7597F, 19.68504F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.Text = "xrLabel16";
            // 
            // DetailReport6
            // 
            DetailReport6.Bands.AddRange(new Band[] { Detail7, GroupHeader7, GroupFooter4 });
            DetailReport6.DataMember = "Naturezas.Itens";
            DetailReport6.DataSource = bindingSource1;
            DetailReport6.Dpi = 100F;
            DetailReport6.Level = 0;
            DetailReport6.Name = "DetailReport6";
            DetailReport6.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail7
            // 
            Detail7.Controls.AddRange(new XRControl[] { xrLabel23, xrLabel25 });
            Detail7.Dpi = 100F;
            Detail7.HeightF = 19.79167F;
            Detail7.Name = "Detail7";
            // 
            // xrLabel23
            // 
            xrLabel23.BackColor = Color.Transparent;
            xrLabel23.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel23.Borders = BorderSide.Bottom;
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Naturezas.Itens.Descricao") });
            xrLabel23.Dpi = 100F;
            xrLabel23.Font = new Font("Segoe UI", 10F);
            xrLabel23.LocationFloat = new PointFloat(219.3488F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrLabel23.SizeF = new SizeF(337.1388F, 19.68504F);
            xrLabel23.StylePriority.UseBackColor = false;
            xrLabel23.StylePriority.UseBorderDashStyle = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "xrLabel12";
            xrLabel23.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel25
            // 
            xrLabel25.BackColor = Color.Transparent;
            xrLabel25.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel25.Borders = BorderSide.Bottom;
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Naturezas.Itens.Total", "{0:c2}") });
            xrLabel25.Dpi = 100F;
            xrLabel25.Font = new Font("Segoe UI", 10F);
            xrLabel25.LocationFloat = new PointFloat(556.4876F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel25.SizeF = new SizeF(156.7996F, 19.68504F);
            xrLabel25.StylePriority.UseBackColor = false;
            xrLabel25.StylePriority.UseBorderDashStyle = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "xrLabel11";
            xrLabel25.TextAlignment = TextAlignment.BottomRight;
            // 
            // GroupHeader7
            // 
            GroupHeader7.Controls.AddRange(new XRControl[] { xrLabel20 });
            GroupHeader7.Dpi = 100F;
            GroupHeader7.GroupFields.AddRange(new GroupField[] { new GroupField("ordemNaturezaItens", XRColumnSortOrder.Ascending), new GroupField("Tipo", XRColumnSortOrder.Ascending) });
            GroupHeader7.HeightF = 19.79167F;
            GroupHeader7.Name = "GroupHeader7";
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Naturezas.Itens.Tipo") });
            xrLabel20.Dpi = 100F;
            xrLabel20.Font = new Font("Segoe UI", 10F, FontStyle.Italic);
            xrLabel20.LocationFloat = new PointFloat(181.1673F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel20.SizeF = new SizeF(575.87F, 19.68504F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.Text = "xrLabel17";
            // 
            // GroupFooter4
            // 
            GroupFooter4.Controls.AddRange(new XRControl[] { xrLabel30 });
            GroupFooter4.Dpi = 100F;
            GroupFooter4.HeightF = 20.83333F;
            GroupFooter4.Name = "GroupFooter4";
            // 
            // xrLabel30
            // 
            xrLabel30.BackColor = Color.Transparent;
            xrLabel30.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel30.Borders = BorderSide.None;
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Naturezas.Itens.Total") });
            xrLabel30.Dpi = 100F;
            xrLabel30.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel30.LocationFloat = new PointFloat(556.4876F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrLabel30.SizeF = new SizeF(156.7993F, 19.68504F);
            xrLabel30.StylePriority.UseBackColor = false;
            xrLabel30.StylePriority.UseBorderDashStyle = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:c2}";
            xrSummary7.Running = SummaryRunning.Group;
            xrLabel30.Summary = xrSummary7;
            xrLabel30.Text = "xrLabel20";
            xrLabel30.TextAlignment = TextAlignment.BottomRight;
            // 
            // ordem
            // 
            ordem.DataMember = "Itens";
            ordem.Expression = "Iif([Tipo]== 'Forma de Pagamento', 1 , \r\n Iif([Tipo]== 'Espécies', 2 ,\r\n  Iif([Tipo]== 'Contas', 3 ,  \r\n   Iif([Tipo] == 'Plano de Contas', 4 , \r\n    Iif([Tipo] == 'Centro de Custos', 5 , 0 ) ) ) ) )";
            ordem.FieldType = FieldType.Int32;
            ordem.Name = "ordem";
            // 
            // ordemNaturezaItens
            // 
            ordemNaturezaItens.DataMember = "Naturezas.Itens";
            ordemNaturezaItens.Expression = "Iif([Tipo]== 'Forma de Pagamento', 1 , \r\n Iif([Tipo]== 'Espécies', 2 ,\r\n  Iif([Tipo]== 'Contas', 3 ,  \r\n   Iif([Tipo] == 'Plano de Contas', 4 , \r\n    Iif([Tipo] == 'Centro de Custos', 5 , 0 ) ) ) ) )";
            ordemNaturezaItens.FieldType = FieldType.Int32;
            ordemNaturezaItens.Name = "ordemNaturezaItens";
            // 
            // ordemOrigemItens
            // 
            ordemOrigemItens.DataMember = "Origens.Itens";
            ordemOrigemItens.Expression = "Iif([Tipo]== 'Forma de Pagamento', 1 , \r\n Iif([Tipo]== 'Espécies', 2 ,\r\n  Iif([Tipo]== 'Contas', 3 ,  \r\n   Iif([Tipo] == 'Plano de Contas', 4 , \r\n    Iif([Tipo] == 'Centro de Custos', 5 , 0 ) ) ) ) )";
            ordemOrigemItens.FieldType = FieldType.Int32;
            ordemOrigemItens.Name = "ordemOrigemItens";
            // 
            // xrLine3
            // 
            xrLine3.Dpi = 100F;
            xrLine3.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            xrLine3.LocationFloat = new PointFloat(51.01643F, 19.73836F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(706.0208F, 5.949316F);
            // 
            // ResumoFinanceiro
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, bandaItens, bandaOrigens, bandaNaturezas });
            CalculatedFields.AddRange(new CalculatedField[] { ordem, ordemNaturezaItens, ordemOrigemItens });
            DataSource = bindingSource1;
            Font = new Font("Segoe UI", 10F);
            FormattingRuleSheet.AddRange(new FormattingRule[] { totalDesconto, totalFrete, totalJuro, totalMulta, totalOutras, totalProdutos, totalSeguro, totalServico, totalIpi, resumo, lancamentoManual, tipo, contas, item });
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 2);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
