/*
 * Builds an A4 DevExpress report for one movement. It shows company and customer details, a table
 * of the movement's non-service items with a summed total, and signature lines pinned to the page
 * bottom. An installment table is added only when the movement asks for it. The constructor stores
 * the movement and builds the layout. Processar then binds the movement, sets the due-date row and
 * the installment band's visibility from it, and renders the pages.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public class RelatorioContratoLocacao : RelatorioMovimentacao
    {
        /// <summary>
        /// The single movement that Processar binds and reads; it is set once, in the constructor.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel31;
        private XRLabel xrLabel21;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private System.Windows.Forms.BindingSource bindingSource1;
        /// <summary>
        /// Lists Itens excluding those whose ProdutoServico.Tipo is 'Servico'; its footer sums
        /// Itens.Total over the report.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel44;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel descricao;
        private XRLabel xrLabel37;
        private XRLabel xrLabel30;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel lblDescricao;
        /// <summary>
        /// Item-level field whose expression is loaded from the resource file; the description
        /// column shows it.
        /// </summary>
        private CalculatedField toDescricao;
        private XRLabel xrLabel58;
        /// <summary>
        /// Yields empty text when the date equals the DateTime.MinValue timestamp, otherwise the
        /// date itself.
        /// </summary>
        private CalculatedField termino;
        private CalculatedField entrega;
        private XRLabel xrLabel36;
        private XRLabel xrLabel97;
        /// <summary>
        /// Makes text transparent when the customer's NomeFantasia is null or empty.
        /// </summary>
        private FormattingRule NaoMostrarNomeFantasiaEmBranco;
        private XRLabel xrLabel56;
        private XRLabel xrLabel52;
        private ReportHeaderBand ReportHeader;
        private ReportFooterBand ReportFooter1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel16;
        private XRLabel xrLabel12;
        private XRLabel xrLabel17;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel23;
        private XRLabel xrLabel19;
        private XRLabel xrLabel24;
        /// <summary>
        /// Unbound: Processar writes its text from DataVencimentoContrato.
        /// </summary>
        private XRLabel dataVencimentoTitulo;
        private XRLabel dataVencimento;
        private XRLabel xrLabel14;
        private XRLabel xrLabel10;
        /// <summary>
        /// Installment table, designed hidden; Processar shows it from
        /// ImprimirPagamentoContratoLocacao.
        /// </summary>
        private DetailReportBand abaPagamento;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel83;
        private XRLabel xrLabel84;
        private XRLabel xrLabel85;
        private XRLabel xrLabel81;
        private XRLabel xrLabel93;
        private XRLabel xrLabel92;
        private XRLabel xrLabel91;
        private XRLabel xrLabel88;

        public RelatorioContratoLocacao(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            InitializeComponent();
        }

        public override string Descricao
        {
            get { return "DAV-OS"; }
        }

        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        public override DevExpress.XtraReports.UI.XtraReport Processar()
        {     
            // Wrapped in a one-element list because the report iterates a collection, so the
            // Detail band prints once.
            DataSource = new List<MovimentacaoDto>() {_movimentacaoDto};

            ShowPrintMarginsWarning = false;

            // DateTime.MinValue means no contract due date, so both labels are blanked instead of
            // printing 01/01/0001.
            dataVencimentoTitulo.Text = _movimentacaoDto.DataVencimentoContrato.Equals(System.DateTime.MinValue) ? "" : "Data de vencimento:";
            dataVencimento.Text = _movimentacaoDto.DataVencimentoContrato.Equals(System.DateTime.MinValue) ? "" : _movimentacaoDto.DataVencimentoContrato.ToShortDateString();

            abaPagamento.Visible = _movimentacaoDto.ImprimirPagamentoContratoLocacao;
            
            // Must come after the assignments above, which are read while pages are generated.
            CreateDocument();
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns bindingSource1.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatorioContratoLocacao));
            Detail = new DetailBand();
            dataVencimentoTitulo = new XRLabel();
            dataVencimento = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel56 = new XRLabel();
            xrLabel52 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel15 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel44 = new XRLabel();
            xrLabel41 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel39 = new XRLabel();
            descricao = new XRLabel();
            xrLabel37 = new XRLabel();
            ReportHeader = new ReportHeaderBand();
            xrLabel30 = new XRLabel();
            xrLabel36 = new XRLabel();
            lblDescricao = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel27 = new XRLabel();
            ReportFooter1 = new ReportFooterBand();
            xrLabel97 = new XRLabel();
            toDescricao = new CalculatedField();
            NaoMostrarNomeFantasiaEmBranco = new FormattingRule();
            xrLabel7 = new XRLabel();
            xrLabel58 = new XRLabel();
            termino = new CalculatedField();
            entrega = new CalculatedField();
            ReportFooter = new ReportFooterBand();
            xrLabel23 = new XRLabel();
            xrLabel19 = new XRLabel();
            abaPagamento = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel93 = new XRLabel();
            xrLabel92 = new XRLabel();
            xrLabel91 = new XRLabel();
            xrLabel88 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel83 = new XRLabel();
            xrLabel84 = new XRLabel();
            xrLabel85 = new XRLabel();
            xrLabel81 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                dataVencimentoTitulo, dataVencimento, xrLabel14, xrLabel10, xrLabel24, xrLabel17, xrLabel16, xrLabel12,
                xrLabel9, xrLabel8, xrLabel6, xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1, xrLabel56, xrLabel52,
                xrLabel31, xrLabel21, xrLabel13, xrLabel11, xrLabel34, xrLabel33, xrLabel32, xrLabel22, xrLabel20,
                xrLabel18, xrLabel15});
            Detail.Dpi = 254F;
            Detail.HeightF = 744.8751F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // dataVencimentoTitulo
            // 
            dataVencimentoTitulo.Borders = BorderSide.Left | BorderSide.Bottom;
            dataVencimentoTitulo.Dpi = 254F;
            dataVencimentoTitulo.Font = new Font("Segoe UI", 9F);
            dataVencimentoTitulo.LocationFloat = new PointFloat(103.6878F, 547.9011F);
            dataVencimentoTitulo.Name = "dataVencimentoTitulo";
            dataVencimentoTitulo.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            dataVencimentoTitulo.SizeF = new SizeF(311.3767F, 5.291687F);
            dataVencimentoTitulo.StylePriority.UseBorders = false;
            dataVencimentoTitulo.StylePriority.UseFont = false;
            dataVencimentoTitulo.StylePriority.UsePadding = false;
            dataVencimentoTitulo.StylePriority.UseTextAlignment = false;
            dataVencimentoTitulo.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // dataVencimento
            // 
            dataVencimento.Borders = BorderSide.Right | BorderSide.Bottom;
            dataVencimento.Dpi = 254F;
            dataVencimento.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            dataVencimento.LocationFloat = new PointFloat(415.0645F, 547.9011F);
            dataVencimento.Name = "dataVencimento";
            dataVencimento.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            dataVencimento.SizeF = new SizeF(1387.686F, 5.291687F);
            dataVencimento.StylePriority.UseBorders = false;
            dataVencimento.StylePriority.UseFont = false;
            dataVencimento.StylePriority.UseTextAlignment = false;
            dataVencimento.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Right;
            xrLabel14.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy HH:mm}")});
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel14.LocationFloat = new PointFloat(364.7937F, 497.901F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(1437.957F, 50.00009F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel14.WordWrap = false;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.Left;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Segoe UI", 9F);
            xrLabel10.LocationFloat = new PointFloat(103.687F, 497.901F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(261.1066F, 50.00003F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Data de emissão:";
            xrLabel10.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel24
            // 
            xrLabel24.Borders = BorderSide.None;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel24.LocationFloat = new PointFloat(0F, 20F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(1900F, 81.75001F);
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "TERMO DE RESPONSABILIDADE POR EMPRÉSTIMO";
            xrLabel24.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.None;
            xrLabel17.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DadosContratoDavOs")});
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 9F);
            xrLabel17.LocationFloat = new PointFloat(103.6852F, 645.3542F);
            xrLabel17.Multiline = true;
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(1699.063F, 50F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = BorderSide.None;
            xrLabel16.CanGrow = false;
            xrLabel16.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Empresa.TelefonePrincipal.Numero")});
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel16.LocationFloat = new PointFloat(286.6076F, 191.7292F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(1019.101F, 50.00002F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.Left;
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 9F);
            xrLabel12.LocationFloat = new PointFloat(103.6875F, 191.7292F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(182.9201F, 50.00002F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Telefone:";
            xrLabel12.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.None;
            xrLabel9.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.TelefonePrincipal.Numero")});
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel9.LocationFloat = new PointFloat(286.6076F, 397.9008F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(337.0666F, 50.00012F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel9.WordWrap = false;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Left;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI", 9F);
            xrLabel8.LocationFloat = new PointFloat(103.6875F, 397.901F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(182.9201F, 50.00006F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Telefone:";
            xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel6.CanGrow = false;
            xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Empresa.EnderecoPrincipal.EncurtadoToText")});
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel6.LocationFloat = new PointFloat(286.6076F, 241.7292F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(1516.142F, 50F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 9F);
            xrLabel5.LocationFloat = new PointFloat(103.6873F, 241.7292F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(182.9203F, 50.00002F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Endereço:";
            xrLabel5.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Right;
            xrLabel4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Empresa.Ie.Numero")});
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel4.LocationFloat = new PointFloat(1373.311F, 191.7292F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(429.4382F, 50F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 9F);
            xrLabel3.LocationFloat = new PointFloat(1305.709F, 191.7292F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(67.60168F, 50F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "IE:";
            xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Right;
            xrLabel2.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.EncurtadoToText")});
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel2.LocationFloat = new PointFloat(787.5963F, 397.901F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(1015.153F, 50.00006F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel2.WordWrap = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 9F);
            xrLabel1.LocationFloat = new PointFloat(623.6743F, 397.9008F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(163.9221F, 50.00006F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Endereço:";
            xrLabel1.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel56
            // 
            xrLabel56.Borders = BorderSide.Top | BorderSide.Right;
            xrLabel56.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.Ie.Numero")});
            xrLabel56.Dpi = 254F;
            xrLabel56.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel56.LocationFloat = new PointFloat(1566.825F, 347.9011F);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel56.SizeF = new SizeF(235.925F, 49.99985F);
            xrLabel56.StylePriority.UseBorders = false;
            xrLabel56.StylePriority.UseFont = false;
            xrLabel56.StylePriority.UseTextAlignment = false;
            xrLabel56.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel52
            // 
            xrLabel52.Borders = BorderSide.Top;
            xrLabel52.Dpi = 254F;
            xrLabel52.Font = new Font("Segoe UI", 9F);
            xrLabel52.LocationFloat = new PointFloat(1499.223F, 347.9009F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new SizeF(67.60168F, 50F);
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.Text = "IE:";
            xrLabel52.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = BorderSide.Top | BorderSide.Right;
            xrLabel31.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Empresa.CpfCnpjFormatado")});
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel31.LocationFloat = new PointFloat(1373.311F, 141.7292F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(429.4382F, 50F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI", 9F);
            xrLabel21.LocationFloat = new PointFloat(1206.695F, 141.7292F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(166.616F, 50F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "CPF/CNPJ:";
            xrLabel21.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.Top;
            xrLabel13.CanGrow = false;
            xrLabel13.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Empresa.Nome")});
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel13.LocationFloat = new PointFloat(328.9408F, 141.7292F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(877.7544F, 50F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.Left | BorderSide.Top;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 9F);
            xrLabel11.LocationFloat = new PointFloat(103.6874F, 141.7292F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(225.2534F, 50F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Contratado:";
            xrLabel11.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel34
            // 
            xrLabel34.Borders = BorderSide.Right;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Segoe UI", 9F);
            xrLabel34.LocationFloat = new PointFloat(974.7889F, 447.9009F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(827.9606F, 50.00003F);
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "Nº do documento fiscal:";
            xrLabel34.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = BorderSide.None;
            xrLabel33.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Numero", "{0:0000000000000}")});
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel33.LocationFloat = new PointFloat(391.252F, 447.9009F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(583.537F, 50.00003F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "xrLabel21";
            xrLabel33.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = BorderSide.Left;
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Segoe UI", 9F);
            xrLabel32.LocationFloat = new PointFloat(103.6874F, 447.9009F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(287.5646F, 50.00003F);
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "Nº do documento:";
            xrLabel32.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.CpfCnpjFormatado")});
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel22.LocationFloat = new PointFloat(1141.405F, 347.9009F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(357.8176F, 50F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.Top;
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI", 9F);
            xrLabel20.LocationFloat = new PointFloat(974.789F, 347.9009F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(166.616F, 50F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "CPF/CNPJ:";
            xrLabel20.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = BorderSide.Top;
            xrLabel18.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.Nome")});
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            xrLabel18.LocationFloat = new PointFloat(328.9408F, 347.9009F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(645.8482F, 50.00012F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel18.WordWrap = false;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = BorderSide.Left | BorderSide.Top;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 9F);
            xrLabel15.LocationFloat = new PointFloat(103.6875F, 347.9009F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(225.2534F, 50.00003F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UsePadding = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Contratante:";
            xrLabel15.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 36.49999F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 62F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MovimentacaoDto);
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] {
                Detail1, ReportHeader, ReportFooter1});
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.FilterString = "[ProdutoServico.Tipo] <> 'Servico'";
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] {
                xrLabel44, xrLabel41, xrLabel40, xrLabel39, descricao, xrLabel37});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 43F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel44
            // 
            xrLabel44.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel44.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.TotalLiquido", "{0:n2}")});
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Segoe UI", 9F);
            xrLabel44.LocationFloat = new PointFloat(1484.71F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 15, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(318.0388F, 43F);
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UsePadding = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel41
            // 
            xrLabel41.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel41.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.PrecoUnitario", "{0:n2}")});
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Segoe UI", 9F);
            xrLabel41.LocationFloat = new PointFloat(1160.937F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 15, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(323.7734F, 43F);
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel40
            // 
            xrLabel40.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel40.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.UnidadeMedida.Sigla")});
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Segoe UI", 9F);
            xrLabel40.LocationFloat = new PointFloat(884.8309F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(124.1711F, 43F);
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel39.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.00#}")});
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Segoe UI", 9F);
            xrLabel39.LocationFloat = new PointFloat(1009.002F, 0F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(151.9348F, 43F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "xrLabel33";
            xrLabel39.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // descricao
            // 
            descricao.Borders = BorderSide.Left | BorderSide.Bottom;
            descricao.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.toDescricao")});
            descricao.Dpi = 254F;
            descricao.Font = new Font("Segoe UI", 9F);
            descricao.LocationFloat = new PointFloat(269.7491F, 0F);
            descricao.Name = "descricao";
            descricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            descricao.SizeF = new SizeF(615.0818F, 43F);
            descricao.StylePriority.UseBorders = false;
            descricao.StylePriority.UseFont = false;
            descricao.StylePriority.UseTextAlignment = false;
            descricao.TextAlignment = TextAlignment.MiddleLeft;
            descricao.WordWrap = false;
            // 
            // xrLabel37
            // 
            xrLabel37.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel37.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.ProdutoServico.CodigoInterno")});
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Segoe UI", 9F);
            xrLabel37.LocationFloat = new PointFloat(103.6876F, 0F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(166.0615F, 43F);
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.TextAlignment = TextAlignment.TopCenter;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] {
                xrLabel30, xrLabel36, lblDescricao, xrLabel25, xrLabel26, xrLabel27});
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 50.00009F;
            ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel30
            // 
            xrLabel30.BackColor = Color.Transparent;
            xrLabel30.Borders = BorderSide.All;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel30.LocationFloat = new PointFloat(1484.71F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 15, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(318.0391F, 50F);
            xrLabel30.StylePriority.UseBackColor = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "Valor total";
            xrLabel30.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel36
            // 
            xrLabel36.BackColor = Color.Transparent;
            xrLabel36.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel36.LocationFloat = new PointFloat(103.6876F, 8.074442E-05F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(166.0615F, 50.00001F);
            xrLabel36.StylePriority.UseBackColor = false;
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Código";
            xrLabel36.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblDescricao
            // 
            lblDescricao.BackColor = Color.Transparent;
            lblDescricao.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            lblDescricao.Dpi = 254F;
            lblDescricao.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            lblDescricao.LocationFloat = new PointFloat(269.7491F, 0F);
            lblDescricao.Name = "lblDescricao";
            lblDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblDescricao.SizeF = new SizeF(615.0818F, 50.00006F);
            lblDescricao.StylePriority.UseBackColor = false;
            lblDescricao.StylePriority.UseBorders = false;
            lblDescricao.StylePriority.UseFont = false;
            lblDescricao.StylePriority.UseTextAlignment = false;
            lblDescricao.Text = "Descrição do produto";
            lblDescricao.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            xrLabel25.BackColor = Color.Transparent;
            xrLabel25.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel25.LocationFloat = new PointFloat(1009.002F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(151.9349F, 50F);
            xrLabel25.StylePriority.UseBackColor = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Qtd.";
            xrLabel25.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel26
            // 
            xrLabel26.BackColor = Color.Transparent;
            xrLabel26.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel26.LocationFloat = new PointFloat(884.8309F, 8.074442E-05F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(124.1708F, 50F);
            xrLabel26.StylePriority.UseBackColor = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "Und.";
            xrLabel26.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel27
            // 
            xrLabel27.BackColor = Color.Transparent;
            xrLabel27.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel27.LocationFloat = new PointFloat(1160.937F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 15, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(323.7734F, 50F);
            xrLabel27.StylePriority.UseBackColor = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Valor Unitário";
            xrLabel27.TextAlignment = TextAlignment.MiddleRight;
            // 
            // ReportFooter1
            // 
            ReportFooter1.Controls.AddRange(new XRControl[] {
                xrLabel97});
            ReportFooter1.Dpi = 254F;
            ReportFooter1.HeightF = 110.8542F;
            ReportFooter1.Name = "ReportFooter1";
            // 
            // xrLabel97
            // 
            xrLabel97.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel97.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Total")});
            xrLabel97.Dpi = 254F;
            xrLabel97.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            xrLabel97.LocationFloat = new PointFloat(1484.711F, 0F);
            xrLabel97.Name = "xrLabel97";
            xrLabel97.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel97.SizeF = new SizeF(318.0397F, 50F);
            xrLabel97.StylePriority.UseBorders = false;
            xrLabel97.StylePriority.UseFont = false;
            xrLabel97.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel97.Summary = xrSummary1;
            xrLabel97.TextAlignment = TextAlignment.MiddleRight;
            // 
            // toDescricao
            // 
            toDescricao.DataMember = "Itens";
            toDescricao.Expression = resources.GetString("toDescricao.Expression");
            toDescricao.Name = "toDescricao";
            // 
            // NaoMostrarNomeFantasiaEmBranco
            // 
            NaoMostrarNomeFantasiaEmBranco.Condition = "[Pessoa.Juridica.NomeFantasia] == null Or [Pessoa.Juridica.NomeFantasia] == ''";
            NaoMostrarNomeFantasiaEmBranco.Formatting.ForeColor = Color.Transparent;
            NaoMostrarNomeFantasiaEmBranco.Name = "NaoMostrarNomeFantasiaEmBranco";
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Top;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI", 9F);
            xrLabel7.LocationFloat = new PointFloat(103.687F, 116.6092F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(645.5833F, 50.00003F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Assinatura";
            xrLabel7.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel58
            // 
            xrLabel58.Borders = BorderSide.Top;
            xrLabel58.Dpi = 254F;
            xrLabel58.Font = new Font("Segoe UI", 9F);
            xrLabel58.LocationFloat = new PointFloat(1157.165F, 116.6092F);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel58.SizeF = new SizeF(645.5833F, 50.00003F);
            xrLabel58.StylePriority.UseBorders = false;
            xrLabel58.StylePriority.UseFont = false;
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrLabel58.Text = "Assinatura";
            xrLabel58.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // termino
            // 
            termino.Expression = "Iif([DataHoraTermino]  == '01/01/0001 00:00:00', '', [DataHoraTermino])";
            termino.Name = "termino";
            // 
            // entrega
            // 
            entrega.Expression = "Iif([DataHoraEntrega] == '01/01/0001 00:00:00', '', [DataHoraEntrega])";
            entrega.Name = "entrega";
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] {
                xrLabel23, xrLabel19, xrLabel58, xrLabel7});
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 254F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.PrintAtBottom = true;
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = BorderSide.None;
            xrLabel23.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.Nome")});
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI", 9F);
            xrLabel23.LocationFloat = new PointFloat(1157.165F, 166.609F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(645.5856F, 50.00011F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = TextAlignment.MiddleCenter;
            xrLabel23.WordWrap = false;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.None;
            xrLabel19.CanGrow = false;
            xrLabel19.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Empresa.Nome")});
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 9F);
            xrLabel19.LocationFloat = new PointFloat(103.6878F, 166.6092F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(645.5825F, 50F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // abaPagamento
            // 
            abaPagamento.Bands.AddRange(new Band[] {
                Detail2, GroupHeader1});
            abaPagamento.DataMember = "PagamentosRecebimentos";
            abaPagamento.DataSource = bindingSource1;
            abaPagamento.Dpi = 254F;
            abaPagamento.Level = 1;
            abaPagamento.Name = "abaPagamento";
            abaPagamento.Visible = false;
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] {
                xrLabel93, xrLabel92, xrLabel91, xrLabel88});
            Detail2.Dpi = 254F;
            Detail2.HeightF = 43F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel93
            // 
            xrLabel93.Borders = BorderSide.None;
            xrLabel93.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "PagamentosRecebimentos.Ordem")});
            xrLabel93.Dpi = 254F;
            xrLabel93.Font = new Font("Segoe UI", 9F);
            xrLabel93.LocationFloat = new PointFloat(103.6852F, 0F);
            xrLabel93.Name = "xrLabel93";
            xrLabel93.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel93.SizeF = new SizeF(166.0638F, 43F);
            xrLabel93.StylePriority.UseBorders = false;
            xrLabel93.StylePriority.UseFont = false;
            xrLabel93.StylePriority.UseTextAlignment = false;
            xrLabel93.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel92
            // 
            xrLabel92.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "PagamentosRecebimentos.DataVencimento", "{0:dd/MM/yyyy}")});
            xrLabel92.Dpi = 254F;
            xrLabel92.Font = new Font("Segoe UI", 9F);
            xrLabel92.LocationFloat = new PointFloat(269.7491F, 0F);
            xrLabel92.Name = "xrLabel92";
            xrLabel92.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel92.SizeF = new SizeF(370.751F, 43F);
            xrLabel92.StylePriority.UseFont = false;
            xrLabel92.StylePriority.UseTextAlignment = false;
            xrLabel92.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel91
            // 
            xrLabel91.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "PagamentosRecebimentos.Valor", "{0:c2}")});
            xrLabel91.Dpi = 254F;
            xrLabel91.Font = new Font("Segoe UI", 9F);
            xrLabel91.LocationFloat = new PointFloat(640.5001F, 0F);
            xrLabel91.Name = "xrLabel91";
            xrLabel91.Padding = new PaddingInfo(5, 20, 0, 0, 254F);
            xrLabel91.SizeF = new SizeF(347.6404F, 43F);
            xrLabel91.StylePriority.UseFont = false;
            xrLabel91.StylePriority.UsePadding = false;
            xrLabel91.StylePriority.UseTextAlignment = false;
            xrLabel91.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel88
            // 
            xrLabel88.Borders = BorderSide.None;
            xrLabel88.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "PagamentosRecebimentos.EspeciePagamento.Descricao")});
            xrLabel88.Dpi = 254F;
            xrLabel88.Font = new Font("Segoe UI", 9F);
            xrLabel88.LocationFloat = new PointFloat(988.1406F, 0F);
            xrLabel88.Name = "xrLabel88";
            xrLabel88.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel88.SizeF = new SizeF(814.6076F, 43F);
            xrLabel88.StylePriority.UseBorders = false;
            xrLabel88.StylePriority.UseFont = false;
            xrLabel88.StylePriority.UsePadding = false;
            xrLabel88.StylePriority.UseTextAlignment = false;
            xrLabel88.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] {
                xrLabel83, xrLabel84, xrLabel85, xrLabel81});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 50.00002F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel83
            // 
            xrLabel83.BackColor = Color.Transparent;
            xrLabel83.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel83.Dpi = 254F;
            xrLabel83.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel83.LocationFloat = new PointFloat(103.6852F, 0F);
            xrLabel83.Name = "xrLabel83";
            xrLabel83.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel83.SizeF = new SizeF(166.0639F, 50F);
            xrLabel83.StylePriority.UseBackColor = false;
            xrLabel83.StylePriority.UseBorders = false;
            xrLabel83.StylePriority.UseFont = false;
            xrLabel83.StylePriority.UseTextAlignment = false;
            xrLabel83.Text = "Parcela";
            xrLabel83.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel84
            // 
            xrLabel84.BackColor = Color.Transparent;
            xrLabel84.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel84.Dpi = 254F;
            xrLabel84.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel84.LocationFloat = new PointFloat(269.7491F, 0F);
            xrLabel84.Name = "xrLabel84";
            xrLabel84.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel84.SizeF = new SizeF(370.751F, 50F);
            xrLabel84.StylePriority.UseBackColor = false;
            xrLabel84.StylePriority.UseBorders = false;
            xrLabel84.StylePriority.UseFont = false;
            xrLabel84.StylePriority.UseTextAlignment = false;
            xrLabel84.Text = "Vencimento";
            xrLabel84.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel85
            // 
            xrLabel85.BackColor = Color.Transparent;
            xrLabel85.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel85.Dpi = 254F;
            xrLabel85.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel85.LocationFloat = new PointFloat(640.5001F, 2.288818E-05F);
            xrLabel85.Name = "xrLabel85";
            xrLabel85.Padding = new PaddingInfo(5, 20, 0, 0, 254F);
            xrLabel85.SizeF = new SizeF(347.6363F, 50F);
            xrLabel85.StylePriority.UseBackColor = false;
            xrLabel85.StylePriority.UseBorders = false;
            xrLabel85.StylePriority.UseFont = false;
            xrLabel85.StylePriority.UsePadding = false;
            xrLabel85.StylePriority.UseTextAlignment = false;
            xrLabel85.Text = "Valor";
            xrLabel85.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel81
            // 
            xrLabel81.BackColor = Color.Transparent;
            xrLabel81.Borders = BorderSide.All;
            xrLabel81.Dpi = 254F;
            xrLabel81.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            xrLabel81.LocationFloat = new PointFloat(988.1406F, 2.288818E-05F);
            xrLabel81.Name = "xrLabel81";
            xrLabel81.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            xrLabel81.SizeF = new SizeF(814.6076F, 50F);
            xrLabel81.StylePriority.UseBackColor = false;
            xrLabel81.StylePriority.UseBorders = false;
            xrLabel81.StylePriority.UseFont = false;
            xrLabel81.StylePriority.UsePadding = false;
            xrLabel81.StylePriority.UseTextAlignment = false;
            xrLabel81.Text = "Espécie";
            xrLabel81.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // RelatorioContratoLocacao
            // 
            Bands.AddRange(new Band[] {
                Detail, TopMargin, BottomMargin, DetailReport, ReportFooter, abaPagamento});
            CalculatedFields.AddRange(new CalculatedField[] {
                toDescricao, termino, entrega});
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] {
                NaoMostrarNomeFantasiaEmBranco});
            Margins = new System.Drawing.Printing.Margins(100, 100, 36, 62);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
