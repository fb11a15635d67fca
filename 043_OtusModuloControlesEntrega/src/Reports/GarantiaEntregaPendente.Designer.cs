namespace Otus.Modulo.ControlesEntrega.Reports
{
    partial class GarantiaEntregaPendente
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarantiaEntregaPendente));
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            dadosEmitente = new DevExpress.XtraReports.UI.XRRichText();
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            localizacao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            produto = new DevExpress.XtraReports.UI.XRLabel();
            marca = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            lblMarca = new DevExpress.XtraReports.UI.XRLabel();
            lblLocalizacao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            lblProduto = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            total = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            xrRichText3 = new DevExpress.XtraReports.UI.XRRichText();
            lblMensagemFixaRodape = new DevExpress.XtraReports.UI.XRLabel();
            xrCrossBandLine1 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            xrCrossBandLine2 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            telefone = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dadosEmitente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrRichText3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 100F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 100F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Movimentacoes.ControleEntregaGarantiaEntregaPendenteDto);
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel1, dadosEmitente });
            PageHeader.Dpi = 254F;
            PageHeader.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            PageHeader.HeightF = 489.3743F;
            PageHeader.Name = "PageHeader";
            PageHeader.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 352.0618F);
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(1900F, 137.3125F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "CONTROLE DE ENTREGA Nº: [Numero!0000000000000]\r\nGERAÇÃO DE CRÉDITO";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // dadosEmitente
            // 
            dadosEmitente.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            dadosEmitente.Dpi = 254F;
            dadosEmitente.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            dadosEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            dadosEmitente.Name = "dadosEmitente";
            dadosEmitente.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 20, 20, 20, 254F);
            dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            dadosEmitente.SizeF = new System.Drawing.SizeF(1900F, 352.0618F);
            dadosEmitente.StylePriority.UseBorders = false;
            dadosEmitente.StylePriority.UseFont = false;
            dadosEmitente.StylePriority.UsePadding = false;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1, GroupHeader1, GroupFooter1 });
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel35, localizacao, xrLabel32, xrLabel52, xrLabel7, xrLabel8, xrLabel27, produto, marca });
            Detail1.Dpi = 254F;
            Detail1.Font = new System.Drawing.Font("Segoe UI", 12F);
            Detail1.HeightF = 53.40685F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrLabel35
            // 
            xrLabel35.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(3.000488F, 47.83667F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(257, 5, 0, 0, 254F);
            xrLabel35.SizeF = new System.Drawing.SizeF(1893.33F, 5.570175F);
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // localizacao
            // 
            localizacao.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            localizacao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            localizacao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Localizacao") });
            localizacao.Dpi = 254F;
            localizacao.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            localizacao.LocationFloat = new DevExpress.Utils.PointFloat(1078.805F, 0F);
            localizacao.Name = "localizacao";
            localizacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            localizacao.SizeF = new System.Drawing.SizeF(192F, 47.83667F);
            localizacao.StylePriority.UseBorderDashStyle = false;
            localizacao.StylePriority.UseBorders = false;
            localizacao.StylePriority.UseFont = false;
            // 
            // xrLabel32
            // 
            xrLabel32.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel32.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.QuantidadePendente", "{0:n2}") });
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(1539.118F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new System.Drawing.SizeF(180F, 47.83667F);
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel52
            // 
            xrLabel52.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel52.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel52.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.UnidadeMedida", "{0:n2}") });
            xrLabel52.Dpi = 254F;
            xrLabel52.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(1270.805F, 0F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new System.Drawing.SizeF(88.31201F, 47.83667F);
            xrLabel52.StylePriority.UseBorderDashStyle = false;
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Quantidade", "{0:n2}") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1359.117F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(180F, 47.83667F);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.CodigoInterno") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(130.2426F, 47.83667F);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel27.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.QuantidadeEntregue", "{0:n2}") });
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1719.118F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(177.2124F, 47.83667F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // produto
            // 
            produto.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            produto.Borders = DevExpress.XtraPrinting.BorderSide.None;
            produto.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.ProdutoDescricao") });
            produto.Dpi = 254F;
            produto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            produto.LocationFloat = new DevExpress.Utils.PointFloat(130.2426F, 0F);
            produto.Name = "produto";
            produto.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            produto.SizeF = new System.Drawing.SizeF(756.5627F, 47.83667F);
            produto.StylePriority.UseBorderDashStyle = false;
            produto.StylePriority.UseBorders = false;
            produto.StylePriority.UseFont = false;
            // 
            // marca
            // 
            marca.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            marca.Borders = DevExpress.XtraPrinting.BorderSide.None;
            marca.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Marca") });
            marca.Dpi = 254F;
            marca.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            marca.LocationFloat = new DevExpress.Utils.PointFloat(886.8054F, 0F);
            marca.Name = "marca";
            marca.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            marca.SizeF = new System.Drawing.SizeF(192F, 47.83667F);
            marca.StylePriority.UseBorderDashStyle = false;
            marca.StylePriority.UseBorders = false;
            marca.StylePriority.UseFont = false;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel9, xrLabel10, xrLabel11, xrLabel12, telefone, xrLabel5, lblMarca, lblLocalizacao, xrLabel49, xrLabel53, xrLabel51, xrLabel24, lblProduto, xrLabel22, xrLabel21, xrLabel20, xrLabel19, xrLabel18, xrLabel17, xrLabel16, xrLabel15, xrLabel14, xrLabel13, xrLabel4, xrLabel3, xrLabel2, xrLabel33 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new System.Drawing.Font("Segoe UI", 12F);
            GroupHeader1.HeightF = 307.0585F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblMarca
            // 
            lblMarca.BackColor = System.Drawing.Color.Silver;
            lblMarca.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblMarca.Dpi = 254F;
            lblMarca.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblMarca.LocationFloat = new DevExpress.Utils.PointFloat(886.8054F, 256.576F);
            lblMarca.Name = "lblMarca";
            lblMarca.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblMarca.SizeF = new System.Drawing.SizeF(192F, 50.48244F);
            lblMarca.StylePriority.UseBackColor = false;
            lblMarca.StylePriority.UseBorders = false;
            lblMarca.StylePriority.UseFont = false;
            lblMarca.StylePriority.UseTextAlignment = false;
            lblMarca.Text = "Marca";
            lblMarca.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblLocalizacao
            // 
            lblLocalizacao.BackColor = System.Drawing.Color.Silver;
            lblLocalizacao.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblLocalizacao.Dpi = 254F;
            lblLocalizacao.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblLocalizacao.LocationFloat = new DevExpress.Utils.PointFloat(1078.805F, 256.576F);
            lblLocalizacao.Name = "lblLocalizacao";
            lblLocalizacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblLocalizacao.SizeF = new System.Drawing.SizeF(192F, 50.48244F);
            lblLocalizacao.StylePriority.UseBackColor = false;
            lblLocalizacao.StylePriority.UseBorders = false;
            lblLocalizacao.StylePriority.UseFont = false;
            lblLocalizacao.StylePriority.UseTextAlignment = false;
            lblLocalizacao.Text = "Localização";
            lblLocalizacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel49
            // 
            xrLabel49.BackColor = System.Drawing.Color.Silver;
            xrLabel49.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(0F, 256.576F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new System.Drawing.SizeF(130.2426F, 50.48248F);
            xrLabel49.StylePriority.UseBackColor = false;
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.Text = "Código";
            // 
            // xrLabel53
            // 
            xrLabel53.BackColor = System.Drawing.Color.Silver;
            xrLabel53.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(1719.118F, 256.576F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new System.Drawing.SizeF(180.8821F, 50.48245F);
            xrLabel53.StylePriority.UseBackColor = false;
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = "Entregue";
            xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel51
            // 
            xrLabel51.BackColor = System.Drawing.Color.Silver;
            xrLabel51.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(1270.805F, 256.576F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new System.Drawing.SizeF(88.31201F, 50.48245F);
            xrLabel51.StylePriority.UseBackColor = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "UN";
            xrLabel51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel24
            // 
            xrLabel24.BackColor = System.Drawing.Color.Silver;
            xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1359.117F, 256.576F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(180.0001F, 50.48245F);
            xrLabel24.StylePriority.UseBackColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Quantidade";
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblProduto
            // 
            lblProduto.BackColor = System.Drawing.Color.Silver;
            lblProduto.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblProduto.Dpi = 254F;
            lblProduto.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblProduto.LocationFloat = new DevExpress.Utils.PointFloat(130.2426F, 256.576F);
            lblProduto.Name = "lblProduto";
            lblProduto.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblProduto.SizeF = new System.Drawing.SizeF(756.5627F, 50.48247F);
            lblProduto.StylePriority.UseBackColor = false;
            lblProduto.StylePriority.UseBorders = false;
            lblProduto.StylePriority.UseFont = false;
            lblProduto.Text = "Produto";
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.EnderecoSelecionado.Municipio.UF.Sigla") });
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1728.021F, 206.0935F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new System.Drawing.SizeF(171.979F, 50.48248F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1664.521F, 206.0935F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(63.49976F, 50.48251F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.Text = "UF:";
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel20.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.EnderecoSelecionado.Municipio.Nome") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(571.5F, 206.0935F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(1093.021F, 50.4825F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(359.8333F, 206.0935F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(211.6667F, 50.48248F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.Text = "Município:";
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel18.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.EnderecoSelecionado.Cep", "{0:#####-###}") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(105.8333F, 206.0935F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(254F, 50.48248F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(0F, 206.0935F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(105.8333F, 50.48251F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.Text = "CEP:";
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.EnderecoSelecionado.Bairro") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1418.458F, 155.611F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(481.5416F, 50.48248F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1282.018F, 155.611F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(136.4404F, 50.48245F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.Text = "Bairro:";
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel14.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.EnderecoSelecionado.Complemento") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(291.0417F, 155.611F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(990.9764F, 50.48248F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 155.611F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(291.0417F, 50.48248F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.Text = "Complemento:";
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.Nome") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(145.5208F, 57.93752F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(1754.479F, 47.83665F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 57.93752F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(145.5208F, 47.83667F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.Text = "Nome:";
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = System.Drawing.Color.Silver;
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel2.Multiline = true;
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(1900F, 57.9375F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Identificação do cliente";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel33
            // 
            xrLabel33.BackColor = System.Drawing.Color.Silver;
            xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1539.117F, 256.576F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(180.0001F, 50.48245F);
            xrLabel33.StylePriority.UseBackColor = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Pendente";
            xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { total, lblMensagemFixaRodape });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new System.Drawing.Font("Segoe UI", 11F);
            GroupFooter1.HeightF = 192.3543F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50.04953F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new System.Drawing.SizeF(1899.33F, 32.41081F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // total
            // 
            total.Dpi = 254F;
            total.LocationFloat = new DevExpress.Utils.PointFloat(3F, 0F);
            total.Name = "total";
            total.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            total.SizeF = new System.Drawing.SizeF(1893.33F, 52.91667F);
            total.Text = "total";
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrPageInfo1.Dpi = 254F;
            xrPageInfo1.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            xrPageInfo1.Format = "{0:d' de 'MMMM' de 'yyyy}";
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(1203.446F, 0F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 15, 0, 0, 254F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(695.884F, 50.04947F);
            xrPageInfo1.StylePriority.UseBorders = false;
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UsePadding = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrRichText3
            // 
            xrRichText3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrRichText3.Dpi = 254F;
            xrRichText3.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrRichText3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrRichText3.Name = "xrRichText3";
            xrRichText3.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 254F);
            xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            xrRichText3.SizeF = new System.Drawing.SizeF(1203.446F, 50.04953F);
            xrRichText3.StylePriority.UseBorders = false;
            xrRichText3.StylePriority.UseFont = false;
            xrRichText3.StylePriority.UsePadding = false;
            // 
            // lblMensagemFixaRodape
            // 
            lblMensagemFixaRodape.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblMensagemFixaRodape.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Observacao") });
            lblMensagemFixaRodape.Dpi = 254F;
            lblMensagemFixaRodape.Font = new System.Drawing.Font("Segoe UI", 8F);
            lblMensagemFixaRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 52.91667F);
            lblMensagemFixaRodape.Multiline = true;
            lblMensagemFixaRodape.Name = "lblMensagemFixaRodape";
            lblMensagemFixaRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemFixaRodape.SizeF = new System.Drawing.SizeF(1899.33F, 139.4376F);
            lblMensagemFixaRodape.StylePriority.UseBorders = false;
            lblMensagemFixaRodape.StylePriority.UseFont = false;
            lblMensagemFixaRodape.StylePriority.UseTextAlignment = false;
            lblMensagemFixaRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrCrossBandLine1
            // 
            xrCrossBandLine1.Dpi = 254F;
            xrCrossBandLine1.EndBand = BottomMargin;
            xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 1.653646F);
            xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine1.Name = "xrCrossBandLine1";
            xrCrossBandLine1.StartBand = Detail1;
            xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine1.WidthF = 3.307292F;
            // 
            // xrCrossBandLine2
            // 
            xrCrossBandLine2.Dpi = 254F;
            xrCrossBandLine2.EndBand = PageFooter;
            xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(1896.33F, 82.20115F);
            xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(1896.33F, 0F);
            xrCrossBandLine2.Name = "xrCrossBandLine2";
            xrCrossBandLine2.StartBand = Detail1;
            xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(1896.33F, 0F);
            xrCrossBandLine2.WidthF = 3.307373F;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(476.2492F, 105.7741F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(151.6336F, 49.83669F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.Text = "Endereço:";
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.EnderecoSelecionado.Logradouro") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(627.8829F, 105.7742F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(935.0704F, 49.83671F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1562.953F, 105.7743F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(133.0469F, 49.83667F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Número:";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.EnderecoSelecionado.Numero") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1696F, 105.7743F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(204F, 49.83667F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            // 
            // telefone
            // 
            telefone.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            telefone.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cliente.TelefonePrincipal.Numero") });
            telefone.Dpi = 254F;
            telefone.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            telefone.LocationFloat = new DevExpress.Utils.PointFloat(142.8743F, 105.7744F);
            telefone.Name = "telefone";
            telefone.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            telefone.SizeF = new System.Drawing.SizeF(333.3749F, 50.83669F);
            telefone.StylePriority.UseBorders = false;
            telefone.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 105.7742F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(142.8743F, 49.8367F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.Text = "Telefone:";
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { lblMensagemRodape, xrRichText3, xrPageInfo1 });
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 82.46034F;
            PageFooter.Name = "PageFooter";
            // 
            // GarantiaEntregaPendente
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, TopMargin, BottomMargin, PageHeader, DetailReport, PageFooter });
            CrossBandControls.AddRange(new DevExpress.XtraReports.UI.XRCrossBandControl[] { xrCrossBandLine2, xrCrossBandLine1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(99, 99, 100, 100);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dadosEmitente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrRichText3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRLabel produto;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel lblProduto;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        private DevExpress.XtraReports.UI.XRLabel xrLabel49;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine1;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine2;
        private DevExpress.XtraReports.UI.XRLabel localizacao;
        private DevExpress.XtraReports.UI.XRLabel lblLocalizacao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRRichText dadosEmitente;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemFixaRodape;
        private DevExpress.XtraReports.UI.XRRichText xrRichText3;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel total;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel marca;
        private DevExpress.XtraReports.UI.XRLabel lblMarca;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel telefone;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
    }
}
