/*
 * Prints a single sale record on an A4 page of 2100 by 2970 tenths of a millimetre using a
 * DevExpress XtraReport. The page holds a header with either the issuer panel or the logo, item
 * rows, totals, delivery value, payment lines, notes and a footer line. The constructor keeps the
 * sale and the compressed logo bytes, then builds the layout. Processar binds the sale as the data
 * source, adjusts what is visible, fills the password label and renders the document. Print-time
 * handlers then hide discount, surcharge and net-value rows whose amounts are not positive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda;

namespace MelriRa.Infrastructure.Crosscutting.Report.RegistroVenda
{
    /// <summary>
    /// Nested bands are ordered by Level: items at 0, delivery value at 1, totals at 2 and payments
    /// at 3.
    /// </summary>
    public class RelatorioRegistroVendaA4 : XtraReport, IRelatorio
    {
        #region Fields

        /// <summary>
        /// Sale being printed, read by Processar and by the BeforePrint handlers while the document
        /// renders.
        /// </summary>
        private readonly RegistroVendaImpresso _registroVendaImpresso;
        /// <summary>
        /// Compressed image bytes; null or empty means the text issuer panel is shown instead of a
        /// logo.
        /// </summary>
        private readonly Byte[] _empresaLogadaImagemComprimida;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel21;
        private XRLabel lblAcrescimoItem;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRRichText xrRichText11;
        private XRLabel lblTitulo;
        private XRPictureBox logotipoEmitente;
        private XRRichText xrRichText13;
        private XRRichText xrRichText9;
        private XRRichText xrRichText16;
        private XRRichText xrRichText20;
        private XRRichText xrRichText18;
        private XRLabel xrLabel12;
        private XRLabel xrLabel10;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel28;
        private XRLabel xrLabel42;
        private XRLabel xrLabel29;
        private XRPanel painelEmitente;
        private XRLabel xrLabel3;
        private XRRichText xrRichText2;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRLabel consumidor;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private CalculatedField canceladoToText;
        private XRLabel xrLabel14;
        private CalculatedField registroVendaCanceladoToText;
        private XRLabel xrLabel30;
        private DetailReportBand DetailReport2;
        private DetailBand detailValorEntrega;
        private XRLabel xrLabel13;
        private XRLabel xrLabel48;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel lblMensagemRodape;
        private XRLabel lblSenha;
        private XRLabel lblDescontoItem;
        private XRLabel xrLabel51;
        private SubBand bandaValorLiquido;
        private XRLabel xrLabel53;
        private XRLabel lblValorLiquido;
        private SubBand SubBand1;
        private XRLine xrLine1;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel xrLabel52;
        private XRLabel xrLabel54;
        private CalculatedField calculatedField1;
        private XRLabel xrLabel55;
        private ReportFooterBand ReportFooter;
        #endregion

        #region Kernel

        public RelatorioRegistroVendaA4(RegistroVendaImpresso registroVendaImpresso, Byte[] empresaLogadaImagemComprimida)
        {
            _registroVendaImpresso = registroVendaImpresso;
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;

            // This changes the caller's object, so the header prints no address for consumer
            // sales.
            if (_registroVendaImpresso.IsClienteConsumidor)
            {
                _registroVendaImpresso.EnderecoCliente = string.Empty;
            }
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Propriedades

        public Int32 Id { get; set; }
        public String Descricao { get { return "Registro de venda A4"; } }

        #endregion

        #region Implementation of IRelatorio

        public IParametros Parametros { get; set; }
        public Boolean ExibirNoModuloRelatorios { get { return false; } }
        /// <summary>
        /// Returns null when there is no sale; otherwise returns this instance with its document
        /// already created.
        /// </summary>
        public XtraReport Processar()
        {

            if (_registroVendaImpresso == null) return null;
            lblMensagemRodape.Text =
                "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.example";

            // A one-element list makes the root report iterate once, and the Itens and Pagamentos
            // detail bands resolve their data members against that single sale.
            DataSource = new List<RegistroVendaImpresso> { _registroVendaImpresso };


            ExibirLogotipo();

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;

            // A freight of zero or less hides the whole delivery value band.
            detailValorEntrega.Visible = _registroVendaImpresso.Frete > 0;

            // The password is the text between the first and second asterisks, for example "SENHA:
            // *A12* obrigado" splits into three parts and prints "A12". Without an asterisk there
            // is one part and the label stays blank.
            if (_registroVendaImpresso.Observacao.Contains("SENHA:"))
            {
                String[] s = _registroVendaImpresso.Observacao.Split('*');
                if (s.Length > 1) lblSenha.Text = s[1].Trim();
            }
            // Rendering must come last because it uses the data source and visibility set above.
            CreateDocument();

            return this;
        }

        /// <summary>
        /// The logo starts hidden. It is shown, and the issuer panel hidden, only when the bytes
        /// decompress to an image, because both occupy the same header area.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;
            if (HelperObject.IsNull(_empresaLogadaImagemComprimida) || _empresaLogadaImagemComprimida.Length == 0) return;
            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(_empresaLogadaImagemComprimida));
            if (logotipoEmitente.Image == null) return;
            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;

        }
        #endregion

        #region Eventos

        /// <summary>
        /// Shared by the DESCONTO caption and its value label, so both vanish when the sale
        /// discount is zero or negative.
        /// </summary>
        private void xrLabel1_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = _registroVendaImpresso.Desconto <= 0;
        }

        /// <summary>
        /// Shared by the ACRÉSCIMO caption and its value label, which are hidden when the sale
        /// surcharge is not positive.
        /// </summary>
        private void xrLabel46_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = _registroVendaImpresso.Acrescimo <= 0;
        }

        /// <summary>
        /// Reads the already bound text of the current item row. If discount shows "0.00" and
        /// surcharge shows "0.00", the net value row is skipped. A discount of "1.50" keeps it.
        /// </summary>
        private void bandaValorLiquido_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = lblDescontoItem.Text.ToDecimal(3) <= 0 && lblAcrescimoItem.Text.ToDecimal(3) <= 0;
        }
        #endregion

        #region Designer

        /// <summary>
        /// Units are 1/254 inch, which equals tenths of a millimetre. The calculated fields mark
        /// cancelled items and sales, and they print Barras when it is not empty and Codigo
        /// otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RelatorioRegistroVendaA4));
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetalheDaVenda = new DetailReportBand();
            bandaItens = new DetailBand();
            xrLabel55 = new XRLabel();
            lblDescontoItem = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel12 = new XRLabel();
            lblAcrescimoItem = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            bandaValorLiquido = new SubBand();
            xrLabel53 = new XRLabel();
            lblValorLiquido = new XRLabel();
            SubBand1 = new SubBand();
            xrLine1 = new XRLine();
            cabecalhoItens = new GroupHeaderBand();
            xrLabel51 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            bandCabecalho = new ReportHeaderBand();
            xrLabel14 = new XRLabel();
            xrRichText20 = new XRRichText();
            xrRichText18 = new XRRichText();
            xrRichText16 = new XRRichText();
            xrRichText13 = new XRRichText();
            xrRichText9 = new XRRichText();
            painelEmitente = new XRPanel();
            xrLabel3 = new XRLabel();
            xrRichText2 = new XRRichText();
            xrRichText10 = new XRRichText();
            xrRichText5 = new XRRichText();
            lblTitulo = new XRLabel();
            logotipoEmitente = new XRPictureBox();
            consumidor = new XRLabel();
            xrRichText11 = new XRRichText();
            GroupFooter1 = new GroupFooterBand();
            xrLabel44 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel52 = new XRLabel();
            xrLabel54 = new XRLabel();
            lblSenha = new XRLabel();
            xrLabel50 = new XRLabel();
            xrLabel49 = new XRLabel();
            lblMensagemRodape = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel41 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel47 = new XRLabel();
            xrLabel46 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel42 = new XRLabel();
            xrLabel29 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel8 = new XRLabel();
            xrLabel28 = new XRLabel();
            canceladoToText = new CalculatedField();
            registroVendaCanceladoToText = new CalculatedField();
            DetailReport2 = new DetailReportBand();
            detailValorEntrega = new DetailBand();
            xrLabel13 = new XRLabel();
            xrLabel48 = new XRLabel();
            calculatedField1 = new CalculatedField();
            ReportFooter = new ReportFooterBand();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)xrRichText20).BeginInit();
            ((ISupportInitialize)xrRichText18).BeginInit();
            ((ISupportInitialize)xrRichText16).BeginInit();
            ((ISupportInitialize)xrRichText13).BeginInit();
            ((ISupportInitialize)xrRichText9).BeginInit();
            ((ISupportInitialize)xrRichText2).BeginInit();
            ((ISupportInitialize)xrRichText10).BeginInit();
            ((ISupportInitialize)xrRichText5).BeginInit();
            ((ISupportInitialize)xrRichText11).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            //
            // Detail
            //
            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            //
            // TopMargin
            //
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 32F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // BottomMargin
            //
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 32F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // DetalheDaVenda
            //
            DetalheDaVenda.Bands.AddRange(new Band[] { bandaItens, cabecalhoItens });
            DetalheDaVenda.DataMember = "Itens";
            DetalheDaVenda.DataSource = bindingSource;
            DetalheDaVenda.Dpi = 254F;
            DetalheDaVenda.Level = 0;
            DetalheDaVenda.Name = "DetalheDaVenda";
            //
            // bandaItens
            //
            bandaItens.Controls.AddRange(new XRControl[] { xrLabel55, lblDescontoItem, xrLabel30, xrLabel12, lblAcrescimoItem, xrLabel20, xrLabel19, xrLabel18, xrLabel17, xrLabel16, xrLabel15 });
            bandaItens.Dpi = 254F;
            bandaItens.Font = new Font("Times New Roman", 7F);
            bandaItens.HeightF = 42.32546F;
            bandaItens.Name = "bandaItens";
            bandaItens.StylePriority.UseFont = false;
            bandaItens.SubBands.AddRange(new SubBand[] { bandaValorLiquido, SubBand1 });
            //
            // xrLabel55
            //
            xrLabel55.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.canceladoToText") });
            xrLabel55.Dpi = 254F;
            xrLabel55.Font = new Font("Arial", 7.2F);
            xrLabel55.LocationFloat = new PointFloat(0.3224214F, 32.00001F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel55.SizeF = new SizeF(2003.47F, 5.125977F);
            xrLabel55.StylePriority.UseFont = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.TextAlignment = TextAlignment.TopLeft;
            //
            // lblDescontoItem
            //
            lblDescontoItem.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Desconto", "{0:#0.00#}") });
            lblDescontoItem.Dpi = 254F;
            lblDescontoItem.Font = new Font("Arial", 7.2F);
            lblDescontoItem.LocationFloat = new PointFloat(1416.98F, 0F);
            lblDescontoItem.Name = "lblDescontoItem";
            lblDescontoItem.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblDescontoItem.SizeF = new SizeF(169.6095F, 32.00001F);
            lblDescontoItem.StylePriority.UseFont = false;
            lblDescontoItem.StylePriority.UseTextAlignment = false;
            lblDescontoItem.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel30
            //
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Observacao") });
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Arial", 7.2F);
            xrLabel30.LocationFloat = new PointFloat(0.3224214F, 36.99998F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(2003.47F, 5.325476F);
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel12
            //
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Numero", "{0:000}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Arial", 7.2F);
            xrLabel12.LocationFloat = new PointFloat(0.3224196F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(88.1102F, 32.00001F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.TopLeft;
            //
            // lblAcrescimoItem
            //
            lblAcrescimoItem.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Acrescimo", "{0:#0.00#}") });
            lblAcrescimoItem.Dpi = 254F;
            lblAcrescimoItem.Font = new Font("Arial", 7.2F);
            lblAcrescimoItem.LocationFloat = new PointFloat(1586.59F, 0F);
            lblAcrescimoItem.Name = "lblAcrescimoItem";
            lblAcrescimoItem.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblAcrescimoItem.SizeF = new SizeF(169.349F, 32.00001F);
            lblAcrescimoItem.StylePriority.UseFont = false;
            lblAcrescimoItem.StylePriority.UseTextAlignment = false;
            lblAcrescimoItem.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel20
            //
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalBruto", "{0:n2}") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Arial", 7.2F);
            xrLabel20.LocationFloat = new PointFloat(1755.939F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(247.8533F, 32.00001F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel19
            //
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PrecoUnitario", "{0:#0.00#}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Arial", 7.2F);
            xrLabel19.LocationFloat = new PointFloat(1233.022F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(183.958F, 32.00001F);
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel18
            //
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.UnidadeMedida") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Arial", 7.2F);
            xrLabel18.LocationFloat = new PointFloat(1146.988F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(86.03381F, 32.00001F);
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel17
            //
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.000#}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Arial", 7.2F);
            xrLabel17.LocationFloat = new PointFloat(959.2285F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(187.7595F, 32.00001F);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel16
            //
            xrLabel16.AutoWidth = true;
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Descricao") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Arial", 7.2F);
            xrLabel16.LocationFloat = new PointFloat(318.8187F, 0F);
            xrLabel16.Multiline = true;
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(640.4098F, 32.00001F);
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel15
            //
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.calculatedField1") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Arial", 7.2F);
            xrLabel15.LocationFloat = new PointFloat(88.43262F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(230.3861F, 32.00001F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.TopLeft;
            //
            // bandaValorLiquido
            //
            bandaValorLiquido.Controls.AddRange(new XRControl[] { xrLabel53, lblValorLiquido });
            bandaValorLiquido.Dpi = 254F;
            bandaValorLiquido.HeightF = 25F;
            bandaValorLiquido.Name = "bandaValorLiquido";
            bandaValorLiquido.BeforePrint += new PrintEventHandler(bandaValorLiquido_BeforePrint);
            //
            // xrLabel53
            //
            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new Font("Arial", 6.75F);
            xrLabel53.LocationFloat = new PointFloat(1586.59F, 0F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new SizeF(169.3489F, 25F);
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = "Valor Líquido:";
            xrLabel53.TextAlignment = TextAlignment.MiddleLeft;
            //
            // lblValorLiquido
            //
            lblValorLiquido.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Total", "{0:n2}") });
            lblValorLiquido.Dpi = 254F;
            lblValorLiquido.Font = new Font("Arial", 6.75F);
            lblValorLiquido.LocationFloat = new PointFloat(1755.939F, 0F);
            lblValorLiquido.Name = "lblValorLiquido";
            lblValorLiquido.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            lblValorLiquido.SizeF = new SizeF(247.8534F, 25F);
            lblValorLiquido.StylePriority.UseFont = false;
            lblValorLiquido.StylePriority.UsePadding = false;
            lblValorLiquido.StylePriority.UseTextAlignment = false;
            lblValorLiquido.TextAlignment = TextAlignment.TopRight;
            //
            // SubBand1
            //
            SubBand1.Controls.AddRange(new XRControl[] { xrLine1 });
            SubBand1.Dpi = 254F;
            SubBand1.HeightF = 5.325479F;
            SubBand1.Name = "SubBand1";
            //
            // xrLine1
            //
            xrLine1.BorderDashStyle = BorderDashStyle.Dot;
            xrLine1.Borders = BorderSide.None;
            xrLine1.Dpi = 254F;
            xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(0.3224214F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(2003.47F, 5.325479F);
            xrLine1.StylePriority.UseBorderDashStyle = false;
            xrLine1.StylePriority.UseBorders = false;
            //
            // cabecalhoItens
            //
            cabecalhoItens.Controls.AddRange(new XRControl[] { xrLabel51, xrLabel10, xrLabel27, xrLabel26, xrLabel25, xrLabel23, xrLabel24, xrLabel22, xrLabel21 });
            cabecalhoItens.Dpi = 254F;
            cabecalhoItens.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cabecalhoItens.HeightF = 35.93748F;
            cabecalhoItens.Name = "cabecalhoItens";
            cabecalhoItens.StylePriority.UseFont = false;
            //
            // xrLabel51
            //
            xrLabel51.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel51.Borders = BorderSide.Top;
            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel51.LocationFloat = new PointFloat(1416.98F, 0F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            xrLabel51.SizeF = new SizeF(169.6095F, 35.93748F);
            xrLabel51.StylePriority.UseBorderDashStyle = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UsePadding = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "DESCONTO";
            xrLabel51.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel10
            //
            xrLabel10.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel10.Borders = BorderSide.Top;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel10.LocationFloat = new PointFloat(0.3224124F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(2, 0, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(88.11019F, 35.93748F);
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "ITEM";
            xrLabel10.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel27
            //
            xrLabel27.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel27.Borders = BorderSide.Top;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel27.LocationFloat = new PointFloat(1755.94F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(16, 16, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(247.8522F, 35.93748F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "TOTAL";
            xrLabel27.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel26
            //
            xrLabel26.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel26.Borders = BorderSide.Top;
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel26.LocationFloat = new PointFloat(1586.59F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(169.3489F, 35.93748F);
            xrLabel26.StylePriority.UseBorderDashStyle = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "ACRÉSCIMO";
            xrLabel26.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel25
            //
            xrLabel25.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel25.Borders = BorderSide.Top;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel25.LocationFloat = new PointFloat(1233.022F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(183.9585F, 35.93748F);
            xrLabel25.StylePriority.UseBorderDashStyle = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "UNITÁRIO";
            xrLabel25.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel23
            //
            xrLabel23.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel23.Borders = BorderSide.Top;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel23.LocationFloat = new PointFloat(1146.988F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(86.03381F, 35.93748F);
            xrLabel23.StylePriority.UseBorderDashStyle = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "UND";
            xrLabel23.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel24
            //
            xrLabel24.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel24.Borders = BorderSide.Top;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel24.LocationFloat = new PointFloat(959.2285F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(187.7594F, 35.93748F);
            xrLabel24.StylePriority.UseBorderDashStyle = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "QUANTIDADE";
            xrLabel24.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel22
            //
            xrLabel22.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel22.LocationFloat = new PointFloat(318.8187F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(640.4097F, 35.93748F);
            xrLabel22.StylePriority.UseBorderDashStyle = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "DESCRIÇÃO";
            xrLabel22.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel21
            //
            xrLabel21.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel21.LocationFloat = new PointFloat(88.43261F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(230.386F, 35.93748F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "CÓDIGO";
            xrLabel21.TextAlignment = TextAlignment.BottomLeft;
            //
            // bindingSource
            //
            bindingSource.DataSource = typeof(RegistroVendaImpresso);
            //
            // bandCabecalho
            //
            bandCabecalho.Controls.AddRange(new XRControl[] { xrLabel14, xrRichText20, xrRichText18, xrRichText16, xrRichText13, xrRichText9, painelEmitente, lblTitulo, logotipoEmitente, consumidor, xrRichText11 });
            bandCabecalho.Dpi = 254F;
            bandCabecalho.Font = new Font("Arial", 8F);
            bandCabecalho.HeightF = 392.2868F;
            bandCabecalho.Name = "bandCabecalho";
            bandCabecalho.StylePriority.UseFont = false;
            //
            // xrLabel14
            //
            xrLabel14.BackColor = Color.Gainsboro;
            xrLabel14.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "registroVendaCanceladoToText") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Arial", 9F, FontStyle.Bold);
            xrLabel14.LocationFloat = new PointFloat(0F, 262.9199F);
            xrLabel14.Multiline = true;
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(2003.793F, 6.226501F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorderDashStyle = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            //
            // xrRichText20
            //
            xrRichText20.Dpi = 254F;
            xrRichText20.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText20.LocationFloat = new PointFloat(0F, 386.7166F);
            xrRichText20.Name = "xrRichText20";
            xrRichText20.SerializableRtfString = resources.GetString("xrRichText20.SerializableRtfString");
            xrRichText20.SizeF = new SizeF(2003.793F, 5.570221F);
            xrRichText20.StylePriority.UseFont = false;
            //
            // xrRichText18
            //
            xrRichText18.Dpi = 254F;
            xrRichText18.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText18.LocationFloat = new PointFloat(0F, 381.1464F);
            xrRichText18.Name = "xrRichText18";
            xrRichText18.SerializableRtfString = resources.GetString("xrRichText18.SerializableRtfString");
            xrRichText18.SizeF = new SizeF(2003.792F, 5.157959F);
            xrRichText18.StylePriority.UseFont = false;
            //
            // xrRichText16
            //
            xrRichText16.Dpi = 254F;
            xrRichText16.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText16.LocationFloat = new PointFloat(0F, 376.1465F);
            xrRichText16.Name = "xrRichText16";
            xrRichText16.SerializableRtfString = resources.GetString("xrRichText16.SerializableRtfString");
            xrRichText16.SizeF = new SizeF(2003.793F, 5.157928F);
            xrRichText16.StylePriority.UseFont = false;
            //
            // xrRichText13
            //
            xrRichText13.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText13.Borders = BorderSide.None;
            xrRichText13.Dpi = 254F;
            xrRichText13.Font = new Font("Arial", 8F);
            xrRichText13.LocationFloat = new PointFloat(352.0022F, 269.1464F);
            xrRichText13.Name = "xrRichText13";
            xrRichText13.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            xrRichText13.SizeF = new SizeF(701.9993F, 37F);
            xrRichText13.StylePriority.UseBorderDashStyle = false;
            xrRichText13.StylePriority.UseBorders = false;
            xrRichText13.StylePriority.UseFont = false;
            xrRichText13.StylePriority.UsePadding = false;
            //
            // xrRichText9
            //
            xrRichText9.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText9.Borders = BorderSide.None;
            xrRichText9.Dpi = 254F;
            xrRichText9.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrRichText9.LocationFloat = new PointFloat(0F, 269.1464F);
            xrRichText9.Name = "xrRichText9";
            xrRichText9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            xrRichText9.SizeF = new SizeF(352.0022F, 37F);
            xrRichText9.StylePriority.UseBorderDashStyle = false;
            xrRichText9.StylePriority.UseBorders = false;
            xrRichText9.StylePriority.UseFont = false;
            xrRichText9.StylePriority.UsePadding = false;
            //
            // painelEmitente
            //
            painelEmitente.Controls.AddRange(new XRControl[] { xrLabel3, xrRichText2, xrRichText10, xrRichText5 });
            painelEmitente.Dpi = 254F;
            painelEmitente.LocationFloat = new PointFloat(0.5319327F, 0F);
            painelEmitente.Name = "painelEmitente";
            painelEmitente.SizeF = new SizeF(2003.258F, 227.0591F);
            //
            // xrLabel3
            //
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeEmpresa") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel3.LocationFloat = new PointFloat(0F, 13F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(2003.258F, 35.99998F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.TopCenter;
            //
            // xrRichText2
            //
            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText2.LocationFloat = new PointFloat(0F, 65.51118F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new SizeF(2003.258F, 32F);
            xrRichText2.StylePriority.UseFont = false;
            xrRichText2.StylePriority.UsePadding = false;
            //
            // xrRichText10
            //
            xrRichText10.Dpi = 254F;
            xrRichText10.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText10.LocationFloat = new PointFloat(0.001095831F, 97.51117F);
            xrRichText10.Name = "xrRichText10";
            xrRichText10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            xrRichText10.SizeF = new SizeF(2003.257F, 32.00002F);
            xrRichText10.StylePriority.UseFont = false;
            xrRichText10.StylePriority.UsePadding = false;
            //
            // xrRichText5
            //
            xrRichText5.Dpi = 254F;
            xrRichText5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText5.LocationFloat = new PointFloat(0F, 129.5112F);
            xrRichText5.Name = "xrRichText5";
            xrRichText5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            xrRichText5.SizeF = new SizeF(2003.258F, 68.46457F);
            xrRichText5.StylePriority.UseFont = false;
            xrRichText5.StylePriority.UsePadding = false;
            //
            // lblTitulo
            //
            lblTitulo.BackColor = Color.Gainsboro;
            lblTitulo.BorderDashStyle = BorderDashStyle.Solid;
            lblTitulo.Dpi = 254F;
            lblTitulo.Font = new Font("Arial", 9F, FontStyle.Bold);
            lblTitulo.LocationFloat = new PointFloat(0F, 226.3099F);
            lblTitulo.Multiline = true;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTitulo.SizeF = new SizeF(2003.793F, 36.61003F);
            lblTitulo.StylePriority.UseBackColor = false;
            lblTitulo.StylePriority.UseBorderDashStyle = false;
            lblTitulo.StylePriority.UseFont = false;
            lblTitulo.StylePriority.UseTextAlignment = false;
            lblTitulo.Text = "REGISTRO DE VENDA";
            lblTitulo.TextAlignment = TextAlignment.TopCenter;
            //
            // logotipoEmitente
            //
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new PointFloat(692.4093F, 2.107719F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(612.6827F, 222.9757F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            //
            // consumidor
            //
            consumidor.BackColor = Color.Transparent;
            consumidor.BorderDashStyle = BorderDashStyle.Dash;
            consumidor.Borders = BorderSide.Top | BorderSide.Bottom;
            consumidor.Dpi = 254F;
            consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            consumidor.LocationFloat = new PointFloat(0F, 306.1464F);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            consumidor.SizeF = new SizeF(2003.793F, 38F);
            consumidor.StylePriority.UseBackColor = false;
            consumidor.StylePriority.UseBorderDashStyle = false;
            consumidor.StylePriority.UseBorders = false;
            consumidor.StylePriority.UseFont = false;
            consumidor.StylePriority.UseTextAlignment = false;
            consumidor.Text = "CONSUMIDOR";
            consumidor.TextAlignment = TextAlignment.MiddleCenter;
            //
            // xrRichText11
            //
            xrRichText11.Dpi = 254F;
            xrRichText11.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText11.LocationFloat = new PointFloat(0F, 344.1464F);
            xrRichText11.Name = "xrRichText11";
            xrRichText11.SerializableRtfString = resources.GetString("xrRichText11.SerializableRtfString");
            xrRichText11.SizeF = new SizeF(2003.793F, 32.00003F);
            xrRichText11.StylePriority.UseFont = false;
            //
            // GroupFooter1
            //
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel44, xrLabel45, xrLabel52, xrLabel54, lblSenha, xrLabel50, xrLabel49 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Arial", 6.75F);
            GroupFooter1.HeightF = 216.8837F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            //
            // xrLabel44
            //
            xrLabel44.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel44.Borders = BorderSide.None;
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel44.LocationFloat = new PointFloat(0.3223947F, 31.99996F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(1755.409F, 32F);
            xrLabel44.StylePriority.UseBorderDashStyle = false;
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UsePadding = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "TROCO:";
            xrLabel44.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel45
            //
            xrLabel45.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel45.Borders = BorderSide.None;
            xrLabel45.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Troco", "{0:n2}") });
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel45.LocationFloat = new PointFloat(1755.732F, 31.99997F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(248.061F, 32F);
            xrLabel45.StylePriority.UseBorderDashStyle = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UsePadding = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel52
            //
            xrLabel52.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel52.Borders = BorderSide.Top;
            xrLabel52.Dpi = 254F;
            xrLabel52.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel52.LocationFloat = new PointFloat(0.3224179F, 0F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel52.SizeF = new SizeF(1755.409F, 32F);
            xrLabel52.StylePriority.UseBorderDashStyle = false;
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UsePadding = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.Text = "TOTAL:";
            xrLabel52.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel54
            //
            xrLabel54.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel54.Borders = BorderSide.Top;
            xrLabel54.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalRecebido", "{0:n2}") });
            xrLabel54.Dpi = 254F;
            xrLabel54.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel54.LocationFloat = new PointFloat(1755.731F, 0F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel54.SizeF = new SizeF(248.059F, 32F);
            xrLabel54.StylePriority.UseBorderDashStyle = false;
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UsePadding = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.TextAlignment = TextAlignment.TopRight;
            //
            // lblSenha
            //
            lblSenha.BorderDashStyle = BorderDashStyle.Dash;
            lblSenha.Borders = BorderSide.None;
            lblSenha.Dpi = 254F;
            lblSenha.Font = new Font("Arial", 14F, FontStyle.Bold);
            lblSenha.LocationFloat = new PointFloat(0.3224214F, 162.8761F);
            lblSenha.Name = "lblSenha";
            lblSenha.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblSenha.SizeF = new SizeF(2003.468F, 5.325485F);
            lblSenha.StylePriority.UseBorderDashStyle = false;
            lblSenha.StylePriority.UseBorders = false;
            lblSenha.StylePriority.UseFont = false;
            lblSenha.StylePriority.UsePadding = false;
            lblSenha.StylePriority.UseTextAlignment = false;
            lblSenha.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel50
            //
            xrLabel50.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Observacao") });
            xrLabel50.Dpi = 254F;
            xrLabel50.Font = new Font("Arial", 7.2F);
            xrLabel50.LocationFloat = new PointFloat(0.3224214F, 116.1262F);
            xrLabel50.Multiline = true;
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new SizeF(2003.468F, 31.74998F);
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.TextAlignment = TextAlignment.TopJustify;
            //
            // xrLabel49
            //
            xrLabel49.BackColor = Color.Transparent;
            xrLabel49.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel49.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel49.LocationFloat = new PointFloat(0F, 84.12607F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel49.SizeF = new SizeF(2003.793F, 32.00001F);
            xrLabel49.StylePriority.UseBackColor = false;
            xrLabel49.StylePriority.UseBorderDashStyle = false;
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UsePadding = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.Text = "OBSERVAÇÕES";
            xrLabel49.TextAlignment = TextAlignment.MiddleLeft;
            //
            // lblMensagemRodape
            //
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new Font("Arial", 6.75F);
            lblMensagemRodape.LocationFloat = new PointFloat(0.5319443F, 0F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(2003.468F, 31.41083F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel40
            //
            xrLabel40.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel40.Borders = BorderSide.None;
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel40.LocationFloat = new PointFloat(1493.522F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(262.4178F, 32F);
            xrLabel40.StylePriority.UseBorderDashStyle = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "SUBTOTAL:";
            xrLabel40.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel41
            //
            xrLabel41.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel41.Borders = BorderSide.None;
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "SubTotal", "{0:n2}") });
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel41.LocationFloat = new PointFloat(1755.732F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(248.0597F, 32F);
            xrLabel41.StylePriority.UseBorderDashStyle = false;
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel1
            //
            xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel1.LocationFloat = new PointFloat(1493.522F, 32F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(262.4167F, 5F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "DESCONTO:";
            xrLabel1.TextAlignment = TextAlignment.TopRight;
            xrLabel1.BeforePrint += new PrintEventHandler(xrLabel1_BeforePrint);
            //
            // xrLabel2
            //
            xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto", "{0:n2}") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new PointFloat(1755.939F, 31.99999F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(247.8533F, 5.125978F);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopRight;
            xrLabel2.BeforePrint += new PrintEventHandler(xrLabel1_BeforePrint);
            //
            // xrLabel5
            //
            xrLabel5.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel5.LocationFloat = new PointFloat(1493.522F, 42.00002F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(262.4167F, 32F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "TOTAL:";
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel6
            //
            xrLabel6.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel6.Borders = BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel6.LocationFloat = new PointFloat(1755.939F, 42F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(247.8517F, 32F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel7
            //
            xrLabel7.BackColor = Color.Transparent;
            xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel7.Borders = BorderSide.Top;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel7.LocationFloat = new PointFloat(0.5330343F, 86.00007F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(2003.467F, 27.99999F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "FORMAS DE PAGAMENTO";
            xrLabel7.TextAlignment = TextAlignment.MiddleCenter;
            //
            // DetailReport
            //
            DetailReport.Bands.AddRange(new Band[] { Detail1 });
            DetailReport.DataSource = bindingSource;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 2;
            DetailReport.Name = "DetailReport";
            //
            // Detail1
            //
            Detail1.Controls.AddRange(new XRControl[] { xrLabel47, xrLabel46, xrLabel41, xrLabel40, xrLabel2, xrLabel1, xrLabel6, xrLabel5, xrLabel7 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Arial", 6.75F);
            Detail1.HeightF = 114.0001F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            //
            // xrLabel47
            //
            xrLabel47.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel47.Borders = BorderSide.None;
            xrLabel47.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Acrescimo", "{0:n2}") });
            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel47.LocationFloat = new PointFloat(1755.939F, 36.99997F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel47.SizeF = new SizeF(247.8517F, 5.125977F);
            xrLabel47.StylePriority.UseBorderDashStyle = false;
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UsePadding = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.TextAlignment = TextAlignment.TopRight;
            xrLabel47.BeforePrint += new PrintEventHandler(xrLabel46_BeforePrint);
            //
            // xrLabel46
            //
            xrLabel46.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel46.Borders = BorderSide.None;
            xrLabel46.Dpi = 254F;
            xrLabel46.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel46.LocationFloat = new PointFloat(1493.522F, 37.00005F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(262.4167F, 5F);
            xrLabel46.StylePriority.UseBorderDashStyle = false;
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            xrLabel46.StylePriority.UsePadding = false;
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.Text = "ACRÉSCIMO:";
            xrLabel46.TextAlignment = TextAlignment.TopRight;
            xrLabel46.BeforePrint += new PrintEventHandler(xrLabel46_BeforePrint);
            //
            // DetailReport1
            //
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader1 });
            DetailReport1.DataMember = "Pagamentos";
            DetailReport1.DataSource = bindingSource;
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 3;
            DetailReport1.Name = "DetailReport1";
            //
            // Detail2
            //
            Detail2.Controls.AddRange(new XRControl[] { xrLabel42, xrLabel29 });
            Detail2.Dpi = 254F;
            Detail2.Font = new Font("Arial", 6.75F);
            Detail2.HeightF = 44.54578F;
            Detail2.Name = "Detail2";
            Detail2.StylePriority.UseFont = false;
            //
            // xrLabel42
            //
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.ValorDigitado", "{0:n2}") });
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Arial", 8F);
            xrLabel42.LocationFloat = new PointFloat(1755.732F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(248.0581F, 44.54578F);
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UsePadding = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = TextAlignment.MiddleRight;
            //
            // xrLabel29
            //
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.Descricao") });
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Arial", 8F);
            xrLabel29.LocationFloat = new PointFloat(0.2804014F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(1755.452F, 44.54578F);
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.TextAlignment = TextAlignment.MiddleLeft;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel28 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Arial", 6.75F);
            GroupHeader1.HeightF = 32.40973F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            //
            // xrLabel8
            //
            xrLabel8.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel8.Borders = BorderSide.Top;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel8.LocationFloat = new PointFloat(0.3224179F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(1755.409F, 32.40973F);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "ESPÉCIE";
            xrLabel8.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel28
            //
            xrLabel28.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel28.Borders = BorderSide.Top;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Arial", 6.75F, FontStyle.Bold);
            xrLabel28.LocationFloat = new PointFloat(1755.732F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(248.0581F, 32.40973F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "VALOR";
            xrLabel28.TextAlignment = TextAlignment.BottomRight;
            //
            // canceladoToText
            //
            canceladoToText.DataMember = "Itens";
            canceladoToText.Expression = "Iif([cancelado], '###CANCELADO###' ,'' )";
            canceladoToText.Name = "canceladoToText";
            //
            // registroVendaCanceladoToText
            //
            registroVendaCanceladoToText.Expression = "Iif([Cancelado], 'CANCELADO' , '')";
            registroVendaCanceladoToText.Name = "registroVendaCanceladoToText";
            //
            // DetailReport2
            //
            DetailReport2.Bands.AddRange(new Band[] { detailValorEntrega });
            DetailReport2.Dpi = 254F;
            DetailReport2.Level = 1;
            DetailReport2.Name = "DetailReport2";
            //
            // detailValorEntrega
            //
            detailValorEntrega.Controls.AddRange(new XRControl[] { xrLabel13, xrLabel48 });
            detailValorEntrega.Dpi = 254F;
            detailValorEntrega.HeightF = 32F;
            detailValorEntrega.Name = "detailValorEntrega";
            //
            // xrLabel13
            //
            xrLabel13.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel13.Borders = BorderSide.None;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel13.LocationFloat = new PointFloat(1493.315F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(262.4169F, 32F);
            xrLabel13.StylePriority.UseBorderDashStyle = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UsePadding = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "VALOR ENTREGA:";
            xrLabel13.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel48
            //
            xrLabel48.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel48.Borders = BorderSide.None;
            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Frete", "{0:n2}") });
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel48.LocationFloat = new PointFloat(1755.94F, 0F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel48.SizeF = new SizeF(247.8523F, 32F);
            xrLabel48.StylePriority.UseBorderDashStyle = false;
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UsePadding = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.TextAlignment = TextAlignment.TopRight;
            //
            // calculatedField1
            //
            calculatedField1.DataMember = "Itens";
            calculatedField1.DisplayName = "CodigoOuBarras";
            calculatedField1.Expression = "Iif([Barras] == '', [Codigo] ,[Barras] )";
            calculatedField1.Name = "calculatedField1";
            //
            // ReportFooter
            //
            ReportFooter.Controls.AddRange(new XRControl[] { lblMensagemRodape });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 31.41083F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.PrintAtBottom = true;
            //
            // RelatorioRegistroVendaA4
            //
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetalheDaVenda, bandCabecalho, GroupFooter1, DetailReport, DetailReport1, DetailReport2, ReportFooter });
            CalculatedFields.AddRange(new CalculatedField[] { canceladoToText, registroVendaCanceladoToText, calculatedField1 });
            DataSource = bindingSource;
            Dpi = 254F;
            Margins = new Margins(50, 46, 32, 32);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)xrRichText20).EndInit();
            ((ISupportInitialize)xrRichText18).EndInit();
            ((ISupportInitialize)xrRichText16).EndInit();
            ((ISupportInitialize)xrRichText13).EndInit();
            ((ISupportInitialize)xrRichText9).EndInit();
            ((ISupportInitialize)xrRichText2).EndInit();
            ((ISupportInitialize)xrRichText10).EndInit();
            ((ISupportInitialize)xrRichText5).EndInit();
            ((ISupportInitialize)xrRichText11).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
        #endregion
    }
}
