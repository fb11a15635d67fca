/*
 * Builds a DevExpress receipt for a single delivery record, laid out for narrow roll paper. The
 * constructor stores the record and builds every band and label. Processar then binds the record,
 * renders the document and returns the report itself. A nested band walks the record's Itens
 * collection and prints each item's code, description, unit and quantities. The footer prints the
 * record's DataToText and Responsavel values under a signature line.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;using MelriRa.Infrastructure.Crosscutting.Report.Models;using DevExpress.XtraReports.UI;using System.Collections.Generic;using System;using System.Linq;using System.Drawing;using System.Drawing.Printing;using System.ComponentModel;using DevExpress.XtraPrinting;using DevExpress.Utils;

namespace Otus.Modulo.ControlesEntrega.Reports
{
    public class ComprovanteEntrega40Colunas : Relatorio
    {
        /// <summary>
        /// The record to print, set once by the constructor and read only by Processar.
        /// </summary>
        private readonly RegistroEntregaDto _registroEntrega;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel39;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.BindingSource bindingSource2;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel49;
        private XRLabel lblProduto;
        private XRLabel xrLabel51;
        private XRLabel xrLabel24;
        private XRLabel xrLabel33;
        private XRLabel xrLabel53;
        private XRLabel xrLabel25;
        private XRLabel xrLabel8;
        private XRLabel produto;
        private XRLabel xrLabel52;
        private XRLabel xrLabel7;
        private XRLabel xrLabel32;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel31;
        private XRLine xrLine1;
        private XRLabel xrLabel1;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;
        private XRLabel xrLabel35;
        private XRLabel xrLabel2;
        private XRLabel lblMensagemRodape;

        public ComprovanteEntrega40Colunas(RegistroEntregaDto registroEntrega)
        {
            _registroEntrega = registroEntrega;
            // Creates the controls, including lblMensagemRodape, which Processar writes to.
            InitializeComponent();
        }

        public override string Descricao => "Controle de entrega";
        public override bool ExibirNoModuloRelatorios => false;

        public override XtraReport Processar() {
            lblMensagemRodape.Text = "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.example";
            // A one-element list gives the report one row, whose Itens feed DetailReport. It
            // replaces the type-only bindingSource1 set during initialization.
            DataSource = new List<RegistroEntregaDto> { _registroEntrega };
            ShowPrintMarginsWarning = false;
            // Builds the pages now, so callers receive a report whose document is ready.
            this.CreateDocument();
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns both binding sources. They are released only on explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With Dpi 254 the units are tenths of a millimetre. Page width 790 minus margins 45 and
        /// 48 leaves 697, which is the width of the header and footer boxes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel39 = new XRLabel();
            bindingSource2 = new System.Windows.Forms.BindingSource(components);
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel35 = new XRLabel();
            xrLabel8 = new XRLabel();
            produto = new XRLabel();
            xrLabel52 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel28 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel49 = new XRLabel();
            lblProduto = new XRLabel();
            xrLabel51 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel53 = new XRLabel();
            xrLabel25 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            lblMensagemRodape = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLine1 = new XRLine();
            xrLabel1 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            xrCrossBandLine1 = new XRCrossBandLine();
            xrCrossBandLine2 = new XRCrossBandLine();
            ((ISupportInitialize)bindingSource2).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // Detail
            Detail.Dpi = 254f;
            Detail.HeightF = 0f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            Detail.TextAlignment = TextAlignment.TopLeft;

            // TopMargin
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 37f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            // BottomMargin
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 53f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            // GroupHeader1
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel39 });
            GroupHeader1.Dpi = 254f;
            GroupHeader1.Font = new Font("Segoe UI", 9.75f);
            GroupHeader1.HeightF = 121.4375f;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;

            // xrLabel39
            xrLabel39.Borders = BorderSide.All;
            xrLabel39.Dpi = 254f;
            xrLabel39.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
            xrLabel39.LocationFloat = new PointFloat(0f, 0f);
            xrLabel39.Multiline = true;
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel39.SizeF = new SizeF(697f, 121.4375f);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "CONTROLE DE ENTREGA";
            xrLabel39.TextAlignment = TextAlignment.MiddleCenter;

            // DetailReport
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2, GroupFooter1 });
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254f;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";

            // Detail1
            Detail1.Controls.AddRange(new XRControl[] { xrLabel35, xrLabel8, produto, xrLabel52, xrLabel7, xrLabel32, xrLabel27, xrLabel28 });
            Detail1.Dpi = 254f;
            Detail1.Font = new Font("Segoe UI", 9.75f);
            Detail1.HeightF = 100.9649f;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;

            // xrLabel35
            xrLabel35.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel35.Borders = BorderSide.Bottom;
            xrLabel35.Dpi = 254f;
            xrLabel35.Font = new Font("Segoe UI", 8.25f);
            xrLabel35.LocationFloat = new PointFloat(3.000001f, 95.67325f);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(257, 5, 0, 0, 254f);
            xrLabel35.SizeF = new SizeF(690.3855f, 5.291664f);
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = TextAlignment.TopLeft;

            // xrLabel8
            xrLabel8.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel8.Borders = BorderSide.None;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.CodigoInterno") });
            xrLabel8.Dpi = 254f;
            xrLabel8.Font = new Font("Arial", 8f);
            xrLabel8.LocationFloat = new PointFloat(3.000001f, 0f);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel8.SizeF = new SizeF(157.583f, 47.83667f);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;

            // produto
            produto.BorderDashStyle = BorderDashStyle.Dot;
            produto.Borders = BorderSide.None;
            produto.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.ProdutoDescricao") });
            produto.Dpi = 254f;
            produto.Font = new Font("Arial", 8f);
            produto.LocationFloat = new PointFloat(160.583f, 0f);
            produto.Name = "produto";
            produto.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            produto.SizeF = new SizeF(532.8024f, 47.83667f);
            produto.StylePriority.UseBorderDashStyle = false;
            produto.StylePriority.UseBorders = false;
            produto.StylePriority.UseFont = false;

            // xrLabel52
            xrLabel52.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel52.Borders = BorderSide.None;
            xrLabel52.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.UnidadeMedida", "{0:n2}") });
            xrLabel52.Dpi = 254f;
            xrLabel52.Font = new Font("Arial", 8f);
            xrLabel52.LocationFloat = new PointFloat(3.000001f, 47.83663f);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel52.SizeF = new SizeF(93.55975f, 47.83667f);
            xrLabel52.StylePriority.UseBorderDashStyle = false;
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.TextAlignment = TextAlignment.TopCenter;

            // xrLabel7
            xrLabel7.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel7.Borders = BorderSide.None;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:n2}") });
            xrLabel7.Dpi = 254f;
            xrLabel7.Font = new Font("Arial", 8f);
            xrLabel7.LocationFloat = new PointFloat(96.55975f, 47.83663f);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel7.SizeF = new SizeF(166.771f, 47.83667f);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.TopRight;

            // xrLabel32
            xrLabel32.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel32.Borders = BorderSide.None;
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.QuantidadePendente", "{0:n2}") });
            xrLabel32.Dpi = 254f;
            xrLabel32.Font = new Font("Arial", 8f);
            xrLabel32.LocationFloat = new PointFloat(263.3307f, 47.83667f);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel32.SizeF = new SizeF(150.8959f, 47.83667f);
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = TextAlignment.TopRight;

            // xrLabel27
            xrLabel27.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel27.Borders = BorderSide.None;
            xrLabel27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.QuantidadeEntregue", "{0:n2}") });
            xrLabel27.Dpi = 254f;
            xrLabel27.Font = new Font("Arial", 8f);
            xrLabel27.LocationFloat = new PointFloat(414.2266f, 47.83663f);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel27.SizeF = new SizeF(140.3112f, 47.83667f);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.TextAlignment = TextAlignment.TopRight;

            // xrLabel28
            xrLabel28.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel28.Borders = BorderSide.None;
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.QuantidadeDevolvida", "{0:n2}") });
            xrLabel28.Dpi = 254f;
            xrLabel28.Font = new Font("Arial", 8f);
            xrLabel28.LocationFloat = new PointFloat(554.5378f, 47.83663f);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel28.SizeF = new SizeF(138.8477f, 47.83667f);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.TextAlignment = TextAlignment.TopRight;

            // GroupHeader2
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel49, lblProduto, xrLabel51, xrLabel24, xrLabel33, xrLabel53, xrLabel25 });
            GroupHeader2.Dpi = 254f;
            GroupHeader2.Font = new Font("Segoe UI", 9.75f);
            GroupHeader2.HeightF = 90.38159f;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.StylePriority.UseFont = false;

            // xrLabel49
            xrLabel49.BackColor = Color.Silver;
            xrLabel49.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel49.Dpi = 254f;
            xrLabel49.Font = new Font("Arial", 8f);
            xrLabel49.LocationFloat = new PointFloat(0f, 0f);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel49.SizeF = new SizeF(158.894f, 50.48248f);
            xrLabel49.StylePriority.UseBackColor = false;
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.Text = "Código";

            // lblProduto
            lblProduto.BackColor = Color.Silver;
            lblProduto.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            lblProduto.Dpi = 254f;
            lblProduto.Font = new Font("Arial", 8f);
            lblProduto.LocationFloat = new PointFloat(158.894f, 0f);
            lblProduto.Name = "lblProduto";
            lblProduto.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblProduto.SizeF = new SizeF(538.1061f, 50.48248f);
            lblProduto.StylePriority.UseBackColor = false;
            lblProduto.StylePriority.UseBorders = false;
            lblProduto.StylePriority.UseFont = false;
            lblProduto.Text = "Produto";

            // xrLabel51
            xrLabel51.BackColor = Color.Silver;
            xrLabel51.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel51.Dpi = 254f;
            xrLabel51.Font = new Font("Arial", 8f);
            xrLabel51.LocationFloat = new PointFloat(0f, 50.48247f);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel51.SizeF = new SizeF(96.55978f, 39.89911f);
            xrLabel51.StylePriority.UseBackColor = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "UN";
            xrLabel51.TextAlignment = TextAlignment.TopCenter;

            // xrLabel24
            xrLabel24.BackColor = Color.Silver;
            xrLabel24.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel24.Dpi = 254f;
            xrLabel24.Font = new Font("Arial", 8f);
            xrLabel24.LocationFloat = new PointFloat(96.55975f, 50.48246f);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel24.SizeF = new SizeF(166.771f, 39.89911f);
            xrLabel24.StylePriority.UseBackColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Qtd";
            xrLabel24.TextAlignment = TextAlignment.TopCenter;

            // xrLabel33
            xrLabel33.BackColor = Color.Silver;
            xrLabel33.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel33.Dpi = 254f;
            xrLabel33.Font = new Font("Arial", 8f);
            xrLabel33.LocationFloat = new PointFloat(263.3307f, 50.48246f);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel33.SizeF = new SizeF(150.8959f, 39.89913f);
            xrLabel33.StylePriority.UseBackColor = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Pendente";
            xrLabel33.TextAlignment = TextAlignment.TopCenter;

            // xrLabel53
            xrLabel53.BackColor = Color.Silver;
            xrLabel53.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel53.Dpi = 254f;
            xrLabel53.Font = new Font("Arial", 8f);
            xrLabel53.LocationFloat = new PointFloat(414.2266f, 50.48248f);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel53.SizeF = new SizeF(140.3112f, 39.65242f);
            xrLabel53.StylePriority.UseBackColor = false;
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = "Entregue";
            xrLabel53.TextAlignment = TextAlignment.TopCenter;

            // xrLabel25
            xrLabel25.BackColor = Color.Silver;
            xrLabel25.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrLabel25.Dpi = 254f;
            xrLabel25.Font = new Font("Arial", 8f);
            xrLabel25.LocationFloat = new PointFloat(554.5378f, 50.48245f);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel25.SizeF = new SizeF(142.4623f, 39.89912f);
            xrLabel25.StylePriority.UseBackColor = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Devolvido";
            xrLabel25.TextAlignment = TextAlignment.TopCenter;

            // GroupFooter1
            GroupFooter1.Controls.AddRange(new XRControl[] { lblMensagemRodape, xrLabel2, xrLabel31, xrLine1, xrLabel1 });
            GroupFooter1.Dpi = 254f;
            GroupFooter1.HeightF = 355.2957f;
            GroupFooter1.Name = "GroupFooter1";

            // lblMensagemRodape
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254f;
            lblMensagemRodape.Font = new Font("Arial", 6.75f);
            lblMensagemRodape.LocationFloat = new PointFloat(2.999996f, 325.2957f);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblMensagemRodape.SizeF = new SizeF(693.3854f, 30f);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;

            // xrLabel2
            xrLabel2.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataToText", "{0:n2}") });
            xrLabel2.Dpi = 254f;
            xrLabel2.Font = new Font("Arial", 8f);
            xrLabel2.LocationFloat = new PointFloat(0f, 100.7523f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel2.SizeF = new SizeF(696.3853f, 47.83668f);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopCenter;

            // xrLabel31
            xrLabel31.Borders = BorderSide.None;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Responsavel") });
            xrLabel31.Dpi = 254f;
            xrLabel31.Font = new Font("Arial", 8f);
            xrLabel31.LocationFloat = new PointFloat(6.602795f, 262.1491f);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel31.SizeF = new SizeF(689.0014f, 45.88705f);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.TextAlignment = TextAlignment.TopCenter;

            // xrLine1
            xrLine1.Dpi = 254f;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(96.55976f, 256.86f);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(500.993f, 5f);

            // xrLabel1
            xrLabel1.Borders = BorderSide.All;
            xrLabel1.Dpi = 254f;
            xrLabel1.LocationFloat = new PointFloat(0f, 0f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel1.SizeF = new SizeF(697.0001f, 355.2957f);
            xrLabel1.StylePriority.UseBorders = false;

            // bindingSource1
            bindingSource1.DataSource = typeof(RegistroEntregaDto);

            // xrCrossBandLine1
            xrCrossBandLine1.Dpi = 254f;
            xrCrossBandLine1.EndBand = GroupFooter1;
            xrCrossBandLine1.EndPointFloat = new PointFloat(0f, 5f);
            xrCrossBandLine1.LocationFloat = new PointFloat(0f, 0f);
            xrCrossBandLine1.Name = "xrCrossBandLine1";
            xrCrossBandLine1.StartBand = Detail1;
            xrCrossBandLine1.StartPointFloat = new PointFloat(0f, 0f);
            xrCrossBandLine1.WidthF = 3.000001f;

            // xrCrossBandLine2
            xrCrossBandLine2.Dpi = 254f;
            xrCrossBandLine2.EndBand = GroupFooter1;
            xrCrossBandLine2.EndPointFloat = new PointFloat(693.3854f, 5f);
            xrCrossBandLine2.LocationFloat = new PointFloat(693.3854f, 0f);
            xrCrossBandLine2.Name = "xrCrossBandLine2";
            xrCrossBandLine2.StartBand = Detail1;
            xrCrossBandLine2.StartPointFloat = new PointFloat(693.3854f, 0f);
            xrCrossBandLine2.WidthF = 3f;

            // ComprovanteEntrega40Colunas
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, DetailReport });
            CrossBandControls.AddRange(new XRCrossBandControl[] { xrCrossBandLine2, xrCrossBandLine1 });
            DataSource = bindingSource1;
            Dpi = 254f;
            Margins = new Margins(45, 48, 37, 53);
            PageHeight = 2500;
            PageWidth = 790;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)bindingSource2).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
