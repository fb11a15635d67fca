/*
 * Renders a purchase-order receiving check for one MovimentacaoDto on A4 paper, measured in tenths
 * of a millimetre. The page header shows the issuer block, document number, dates, status and
 * supplier. The nested detail band prints one row per entry of Itens, with an ordered quantity and
 * a dashed line left blank for the received quantity. Processar binds the DTO and builds the
 * document, and BeforePrint runs during that build to rewrite CPF/CNPJ values and pick logo or
 * issuer text.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

using System.Windows.Forms;

namespace Otus.Modulo.Movimentacoes.Reports.PedidoCompra
{
    public class RelatorioPedidoCompraConferenciaEntrada : RelatorioMovimentacao
    {
        /// <summary>
        /// This is the only data record, and FormatarCpfCnpj writes formatted values back into it,
        /// so the caller's object changes.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel39;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRLabel xrLabel44;
        private XRLabel xrLabel1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel21;
        private XRLabel xrLabel12;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel34;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel62;
        private XRLabel xrLabel61;
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel54;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;
        /// <summary>
        /// Shows the supplier's delivery address text when it is not null or empty, otherwise the
        /// main address.
        /// </summary>
        private CalculatedField EndereçoPrincipalOuEntrega;
        private XRLabel xrLabel23;
        private XRLabel xrLabel75;
        /// <summary>
        /// For each item, this is the product description alone, or the description with " Obs.: "
        /// and the typed observation appended; for example, "Parafuso" plus "urgente" gives
        /// "Parafuso Obs.: urgente".
        /// </summary>
        private CalculatedField toDescricao;
        private XRCrossBandLine xrCrossBandLine3;
        private XRLine xrLine2;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLine xrLine1;

        public RelatorioPedidoCompraConferenciaEntrada(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            InitializeComponent();
        }

        public override string Descricao
        {
            get { return "Conferência de entrada"; }
        }

        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        public override XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas®  www.exemplo-sistemas.example";
            // A one-element list makes the report body run exactly once, for this movement.
            DataSource = new List<MovimentacaoDto> { _movimentacaoDto };

            ShowPrintMarginsWarning = false;
            // Generates the pages now, and BeforePrint fires during this call.
            CreateDocument();

            return this;
        }

        private void RelatorioPedidoCompra_BeforePrint(object sender, PrintEventArgs e)
        {
            FormatarCpfCnpj();
            ExibirLogotipo();
        }

        private void ExibirLogotipo()
        {
            if (!DadosSistema.EmpresaLogada.Imagem.IsNull())
                logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();

            // Logo and issuer rich text occupy the same rectangle, so only one is shown; without a
            // company image the logo stays empty and the text appears instead.
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        private void FormatarCpfCnpj()
        {
            _movimentacaoDto.Empresa.CpfCnpj = Formatar(_movimentacaoDto.Empresa.CpfCnpj);
            _movimentacaoDto.Pessoa.CpfCnpj = Formatar(_movimentacaoDto.Pessoa.CpfCnpj);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The item column shows a running sum over Itens.Numero, and three cross-band lines draw
        /// the left and right borders from the header down to the footer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RelatorioPedidoCompraConferenciaEntrada));
            XRSummary xrSummary1 = new XRSummary();
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.PageHeader = new PageHeaderBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel54 = new XRLabel();
            this.xrLabel39 = new XRLabel();
            this.xrLabel49 = new XRLabel();
            this.xrLabel48 = new XRLabel();
            this.xrLabel47 = new XRLabel();
            this.xrLabel46 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.dadosEmitente = new XRRichText();
            this.logotipoEmitente = new XRPictureBox();
            this.bindingSource1 = new BindingSource(this.components);
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLine1 = new XRLine();
            this.xrLabel5 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLine2 = new XRLine();
            this.xrLabel34 = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel75 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.lblMensagemRodape = new XRLabel();
            this.xrLabel62 = new XRLabel();
            this.xrLabel61 = new XRLabel();
            this.xrCrossBandLine1 = new XRCrossBandLine();
            this.xrCrossBandLine2 = new XRCrossBandLine();
            this.EndereçoPrincipalOuEntrega = new CalculatedField();
            this.toDescricao = new CalculatedField();
            this.xrCrossBandLine3 = new XRCrossBandLine();
            ((ISupportInitialize)(this.dadosEmitente)).BeginInit();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.Expanded = false;
            this.Detail.HeightF = 5F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 101F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 101F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
                this.xrLabel4,
                this.xrLabel2,
                this.xrLabel23,
                this.xrLabel1,
                this.xrLabel54,
                this.xrLabel39,
                this.xrLabel49,
                this.xrLabel48,
                this.xrLabel47,
                this.xrLabel46,
                this.xrLabel45,
                this.xrLabel44,
                this.xrLabel9,
                this.xrLabel11,
                this.xrLabel10,
                this.xrLabel16,
                this.xrLabel15,
                this.xrLabel26,
                this.xrLabel25,
                this.xrLabel24,
                this.xrLabel21,
                this.xrLabel12,
                this.dadosEmitente,
                this.logotipoEmitente});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 511.7498F;
            this.PageHeader.Name = "PageHeader";
            // 
            // xrLabel4
            // 
            this.xrLabel4.BackColor = Color.LightGray;
            this.xrLabel4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel4.LocationFloat = new PointFloat(1501.199F, 461.7498F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(195.1398F, 50F);
            this.xrLabel4.StylePriority.UseBackColor = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Qtd.Pedido";
            this.xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            this.xrLabel2.BackColor = Color.LightGray;
            this.xrLabel2.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(288.8236F, 461.7495F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(309.5625F, 50.00006F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Barras";
            this.xrLabel2.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel23
            // 
            this.xrLabel23.BackColor = Color.LightGray;
            this.xrLabel23.Borders = BorderSide.Bottom;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel23.LocationFloat = new PointFloat(0.002325441F, 461.7498F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(88.21189F, 49.99994F);
            this.xrLabel23.StylePriority.UseBackColor = false;
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "Item";
            this.xrLabel23.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = BorderSide.Left;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.LocationFloat = new PointFloat(930F, 258.7498F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(182.0065F, 83F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Situação:";
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel54
            // 
            this.xrLabel54.BackColor = Color.LightGray;
            this.xrLabel54.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel54.Dpi = 254F;
            this.xrLabel54.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel54.LocationFloat = new PointFloat(88.2142F, 461.7495F);
            this.xrLabel54.Name = "xrLabel54";
            this.xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel54.SizeF = new SizeF(200.6094F, 50.00006F);
            this.xrLabel54.StylePriority.UseBackColor = false;
            this.xrLabel54.StylePriority.UseBorders = false;
            this.xrLabel54.StylePriority.UseFont = false;
            this.xrLabel54.StylePriority.UseTextAlignment = false;
            this.xrLabel54.Text = "Código";
            this.xrLabel54.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel39
            // 
            this.xrLabel39.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.xrLabel39.LocationFloat = new PointFloat(0.002321402F, 0F);
            this.xrLabel39.Multiline = true;
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new SizeF(1897.998F, 81.75F);
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.StylePriority.UseTextAlignment = false;
            this.xrLabel39.Text = "PEDIDO DE COMPRA - CONFERÊNCIA DE ENTRADA";
            this.xrLabel39.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel49
            // 
            this.xrLabel49.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel49.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataHoraPrevisao", "{0:dd/MM/yyyy}")});
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel49.LocationFloat = new PointFloat(1566.719F, 176.75F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel49.SizeF = new SizeF(331.2814F, 83F);
            this.xrLabel49.StylePriority.UseBorders = false;
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.StylePriority.UseTextAlignment = false;
            this.xrLabel49.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel48
            // 
            this.xrLabel48.Borders = BorderSide.Bottom;
            this.xrLabel48.Dpi = 254F;
            this.xrLabel48.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel48.LocationFloat = new PointFloat(1398.825F, 176.75F);
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel48.SizeF = new SizeF(168.4346F, 83F);
            this.xrLabel48.StylePriority.UseBorders = false;
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UsePadding = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.Text = "Previsão:";
            this.xrLabel48.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel47
            // 
            this.xrLabel47.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel47.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy}")});
            this.xrLabel47.Dpi = 254F;
            this.xrLabel47.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel47.LocationFloat = new PointFloat(1060.744F, 176.75F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel47.SizeF = new SizeF(338.0812F, 83F);
            this.xrLabel47.StylePriority.UseBorders = false;
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel46
            // 
            this.xrLabel46.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel46.LocationFloat = new PointFloat(930F, 176.75F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel46.SizeF = new SizeF(130.7437F, 83F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            this.xrLabel46.StylePriority.UsePadding = false;
            this.xrLabel46.StylePriority.UseTextAlignment = false;
            this.xrLabel46.Text = "Data:";
            this.xrLabel46.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel45
            // 
            this.xrLabel45.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel45.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Numero", "{0:0000000000000}")});
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel45.LocationFloat = new PointFloat(1263.113F, 81.75F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new SizeF(634.8877F, 95.00002F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            this.xrLabel45.StylePriority.UseTextAlignment = false;
            this.xrLabel45.Text = "xrLabel21";
            this.xrLabel45.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel44
            // 
            this.xrLabel44.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel44.LocationFloat = new PointFloat(930F, 81.74996F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new SizeF(332.2347F, 95.00004F);
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.StylePriority.UseTextAlignment = false;
            this.xrLabel44.Text = "Nº do documento:";
            this.xrLabel44.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = BorderSide.Right;
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Situacao.Descricao")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI Semibold", 10F);
            this.xrLabel9.LocationFloat = new PointFloat(1112.007F, 258.7498F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(785.9941F, 83.00002F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.CpfCnpj")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.xrLabel11.LocationFloat = new PointFloat(1427.945F, 341.7498F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(470.0554F, 60F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI", 9F);
            this.xrLabel10.LocationFloat = new PointFloat(1252.033F, 341.7499F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(175.9122F, 60F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "CNPJ:";
            this.xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Pessoa.Nome")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.xrLabel16.LocationFloat = new PointFloat(203.8625F, 341.7499F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(1048.17F, 60F);
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel16.WordWrap = false;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI", 9F);
            this.xrLabel15.LocationFloat = new PointFloat(0F, 341.7498F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(203.8625F, 60F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Fornecedor:";
            this.xrLabel15.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel26
            // 
            this.xrLabel26.BackColor = Color.LightGray;
            this.xrLabel26.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel26.LocationFloat = new PointFloat(1373.139F, 461.7495F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(128.0603F, 50F);
            this.xrLabel26.StylePriority.UseBackColor = false;
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "Und.";
            this.xrLabel26.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel25
            // 
            this.xrLabel25.BackColor = Color.LightGray;
            this.xrLabel25.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel25.LocationFloat = new PointFloat(1696.339F, 461.7495F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(201.662F, 50.00006F);
            this.xrLabel25.StylePriority.UseBackColor = false;
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "Qtd.Recebida";
            this.xrLabel25.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel24
            // 
            this.xrLabel24.BackColor = Color.LightGray;
            this.xrLabel24.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel24.LocationFloat = new PointFloat(598.3861F, 461.7498F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(774.7526F, 49.99985F);
            this.xrLabel24.StylePriority.UseBackColor = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "Descrição";
            this.xrLabel24.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "EndereçoPrincipalOuEntrega")});
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Segoe UI", 10F);
            this.xrLabel21.LocationFloat = new PointFloat(203.8625F, 401.7498F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(1694.138F, 59.99997F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = BorderSide.Bottom;
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel12.LocationFloat = new PointFloat(0.002329167F, 401.7498F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(203.8602F, 60F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "Endereço:";
            this.xrLabel12.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // dadosEmitente
            // 
            this.dadosEmitente.Borders = BorderSide.None;
            this.dadosEmitente.Dpi = 254F;
            this.dadosEmitente.Font = new Font("Segoe UI Semibold", 10F);
            this.dadosEmitente.LocationFloat = new PointFloat(0F, 81.75F);
            this.dadosEmitente.Name = "dadosEmitente";
            this.dadosEmitente.Padding = new PaddingInfo(20, 20, 20, 20, 254F);
            this.dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            this.dadosEmitente.SizeF = new SizeF(930F, 260F);
            this.dadosEmitente.StylePriority.UseBorders = false;
            this.dadosEmitente.StylePriority.UseFont = false;
            this.dadosEmitente.StylePriority.UsePadding = false;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Borders = BorderSide.None;
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new PointFloat(0F, 81.75002F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new SizeF(930F, 260F);
            this.logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            this.logotipoEmitente.StylePriority.UseBorders = false;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MovimentacaoDto);
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
                this.Detail1});
            this.DetailReport.DataMember = "Itens";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
                this.xrLine1,
                this.xrLabel5,
                this.xrLabel3,
                this.xrLine2,
                this.xrLabel34,
                this.xrLabel32,
                this.xrLabel31,
                this.xrLabel75});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 48.66964F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLine1
            // 
            this.xrLine1.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLine1.Borders = BorderSide.None;
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.xrLine1.LineWidth = 3;
            this.xrLine1.LocationFloat = new PointFloat(1696.339F, 43F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new SizeF(198.1223F, 5.669643F);
            this.xrLine1.StylePriority.UseBorderDashStyle = false;
            this.xrLine1.StylePriority.UseBorders = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Quantidade", "{0:n2}")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI", 9F);
            this.xrLabel5.LocationFloat = new PointFloat(1501.199F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(195.1399F, 43F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = BorderSide.None;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.ProdutoServico.Produto.CodigoBarras")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI", 9F);
            this.xrLabel3.LocationFloat = new PointFloat(288.8236F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(309.5625F, 43F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLine2
            // 
            this.xrLine2.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLine2.Borders = BorderSide.None;
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.xrLine2.LineWidth = 3;
            this.xrLine2.LocationFloat = new PointFloat(0F, 42.99998F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new SizeF(1696.339F, 5.66964F);
            this.xrLine2.StylePriority.UseBorderDashStyle = false;
            this.xrLine2.StylePriority.UseBorders = false;
            // 
            // xrLabel34
            // 
            this.xrLabel34.Borders = BorderSide.None;
            this.xrLabel34.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.UnidadeMedida.Sigla")});
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new Font("Segoe UI", 9F);
            this.xrLabel34.LocationFloat = new PointFloat(1373.139F, 0F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new SizeF(128.0603F, 43F);
            this.xrLabel34.StylePriority.UseBorders = false;
            this.xrLabel34.StylePriority.UseFont = false;
            this.xrLabel34.StylePriority.UseTextAlignment = false;
            this.xrLabel34.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Borders = BorderSide.None;
            this.xrLabel32.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.toDescricao")});
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new Font("Segoe UI", 9F);
            this.xrLabel32.LocationFloat = new PointFloat(598.3861F, 0F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new SizeF(774.7526F, 43F);
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel31
            // 
            this.xrLabel31.Borders = BorderSide.None;
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.ProdutoServico.CodigoInterno")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new Font("Segoe UI", 9F);
            this.xrLabel31.LocationFloat = new PointFloat(88.2142F, 0F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new SizeF(200.6094F, 43F);
            this.xrLabel31.StylePriority.UseBorders = false;
            this.xrLabel31.StylePriority.UseFont = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel75
            // 
            this.xrLabel75.Borders = BorderSide.None;
            this.xrLabel75.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.Numero")});
            this.xrLabel75.Dpi = 254F;
            this.xrLabel75.Font = new Font("Segoe UI", 9F);
            this.xrLabel75.LocationFloat = new PointFloat(0.002326714F, 0F);
            this.xrLabel75.Name = "xrLabel75";
            this.xrLabel75.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel75.SizeF = new SizeF(88.21188F, 43F);
            this.xrLabel75.StylePriority.UseBorders = false;
            this.xrLabel75.StylePriority.UseFont = false;
            this.xrLabel75.StylePriority.UseTextAlignment = false;
            xrSummary1.Func = SummaryFunc.RunningSum;
            this.xrLabel75.Summary = xrSummary1;
            this.xrLabel75.TextAlignment = TextAlignment.TopCenter;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
                this.lblMensagemRodape,
                this.xrLabel62,
                this.xrLabel61});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 206.6576F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new Font("Segoe UI", 6.75F);
            this.lblMensagemRodape.LocationFloat = new PointFloat(0.3380127F, 175.2468F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new SizeF(1897.662F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel62
            // 
            this.xrLabel62.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel62.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Observacao", "{0:#,0.00}")});
            this.xrLabel62.Dpi = 254F;
            this.xrLabel62.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel62.LocationFloat = new PointFloat(0F, 63.00002F);
            this.xrLabel62.Name = "xrLabel62";
            this.xrLabel62.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel62.SizeF = new SizeF(1898F, 112.2467F);
            this.xrLabel62.StylePriority.UseBorders = false;
            this.xrLabel62.StylePriority.UseFont = false;
            this.xrLabel62.StylePriority.UseTextAlignment = false;
            this.xrLabel62.Text = "xrLabel62";
            this.xrLabel62.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel61
            // 
            this.xrLabel61.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            this.xrLabel61.Dpi = 254F;
            this.xrLabel61.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel61.LocationFloat = new PointFloat(0.001953125F, 13F);
            this.xrLabel61.Name = "xrLabel61";
            this.xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel61.SizeF = new SizeF(1897.998F, 50F);
            this.xrLabel61.StylePriority.UseBorders = false;
            this.xrLabel61.StylePriority.UseFont = false;
            this.xrLabel61.StylePriority.UseTextAlignment = false;
            this.xrLabel61.Text = "Observações:";
            this.xrLabel61.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrCrossBandLine1
            // 
            this.xrCrossBandLine1.Dpi = 254F;
            this.xrCrossBandLine1.EndBand = this.ReportFooter;
            this.xrCrossBandLine1.EndPointFloat = new PointFloat(0F, 13F);
            this.xrCrossBandLine1.LocationFloat = new PointFloat(0F, 0F);
            this.xrCrossBandLine1.Name = "xrCrossBandLine1";
            this.xrCrossBandLine1.StartBand = this.Detail;
            this.xrCrossBandLine1.StartPointFloat = new PointFloat(0F, 0F);
            this.xrCrossBandLine1.WidthF = 3F;
            // 
            // xrCrossBandLine2
            // 
            this.xrCrossBandLine2.Dpi = 254F;
            this.xrCrossBandLine2.EndBand = this.ReportFooter;
            this.xrCrossBandLine2.EndPointFloat = new PointFloat(1894.461F, 13F);
            this.xrCrossBandLine2.LocationFloat = new PointFloat(1894.461F, 0F);
            this.xrCrossBandLine2.Name = "xrCrossBandLine2";
            this.xrCrossBandLine2.StartBand = this.Detail;
            this.xrCrossBandLine2.StartPointFloat = new PointFloat(1894.461F, 0F);
            this.xrCrossBandLine2.WidthF = 3F;
            // 
            // EndereçoPrincipalOuEntrega
            // 
            this.EndereçoPrincipalOuEntrega.Expression = "Iif(IsNullOrEmpty([Pessoa.EnderecoEntregaPrincipal.ToText]), [Pessoa.EnderecoPrincipal.ToText], [Pessoa.EnderecoEntregaPrincipal.ToText])";
            this.EndereçoPrincipalOuEntrega.Name = "EndereçoPrincipalOuEntrega";
            // 
            // toDescricao
            // 
            this.toDescricao.DataMember = "Itens";
            this.toDescricao.Expression = "Iif(IsNullOrEmpty([ObservacaoDigitada]), [ProdutoServico.Descricao],Concat([ProdutoServico.Descricao], ' Obs.: ', [ObservacaoDigitada]))";
            this.toDescricao.Name = "toDescricao";
            // 
            // xrCrossBandLine3
            // 
            this.xrCrossBandLine3.Dpi = 254F;
            this.xrCrossBandLine3.EndBand = this.Detail;
            this.xrCrossBandLine3.EndPointFloat = new PointFloat(0F, 0F);
            this.xrCrossBandLine3.LocationFloat = new PointFloat(0F, 0F);
            this.xrCrossBandLine3.Name = "xrCrossBandLine3";
            this.xrCrossBandLine3.StartBand = this.PageHeader;
            this.xrCrossBandLine3.StartPointFloat = new PointFloat(0F, 0F);
            this.xrCrossBandLine3.WidthF = 3F;
            // 
            // RelatorioPedidoCompraConferenciaEntrada
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin,
                this.PageHeader,
                this.DetailReport,
                this.ReportFooter});
            this.CalculatedFields.AddRange(new CalculatedField[] {
                this.EndereçoPrincipalOuEntrega,
                this.toDescricao});
            this.CrossBandControls.AddRange(new XRCrossBandControl[] {
                this.xrCrossBandLine3,
                this.xrCrossBandLine2,
                this.xrCrossBandLine1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(102, 100, 101, 101);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            this.BeforePrint += new PrintEventHandler(this.RelatorioPedidoCompra_BeforePrint);
            ((ISupportInitialize)(this.dadosEmitente)).EndInit();
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
