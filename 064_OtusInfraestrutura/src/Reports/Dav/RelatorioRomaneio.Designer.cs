namespace Otus.Infraestrutura.Reports.Dav
{
    partial class RelatorioRomaneio
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatorioRomaneio));
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel91 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel119 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel120 = new DevExpress.XtraReports.UI.XRLabel();
            tituloRestante = new DevExpress.XtraReports.UI.XRLabel();
            tituloEntregue = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            lblDescricao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            tituloUnidade = new DevExpress.XtraReports.UI.XRLabel();
            lblLocalizacao = new DevExpress.XtraReports.UI.XRLabel();
            logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            dadosEmitente = new DevExpress.XtraReports.UI.XRRichText();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel92 = new DevExpress.XtraReports.UI.XRLabel();
            lblRestante = new DevExpress.XtraReports.UI.XRLabel();
            lblEntregue = new DevExpress.XtraReports.UI.XRLabel();
            localizacao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel75 = new DevExpress.XtraReports.UI.XRLabel();
            lblToDescricao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            unidade = new DevExpress.XtraReports.UI.XRLabel();
            SubBand1 = new DevExpress.XtraReports.UI.SubBand();
            DetalheEstoque = new DevExpress.XtraReports.UI.XRSubreport();
            xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            somaRestante = new DevExpress.XtraReports.UI.XRLabel();
            somaEntregue = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel80 = new DevExpress.XtraReports.UI.XRLabel();
            lblQtdItensCancelados = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel77 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel62 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel61 = new DevExpress.XtraReports.UI.XRLabel();
            toDescricao = new DevExpress.XtraReports.UI.CalculatedField();
            xrCrossBandLine1 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            xrCrossBandLine2 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            EndereçoEntregaOuPrincipal = new DevExpress.XtraReports.UI.CalculatedField();
            xrCrossBandLine3 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            toDescricaoSemMarca = new DevExpress.XtraReports.UI.CalculatedField();
            lblToDescricaoSemMarca = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)dadosEmitente).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel3,
            xrLabel17,
            xrLabel14,
            xrLabel91,
            xrLabel119,
            xrLabel120,
            tituloRestante,
            tituloEntregue,
            xrLabel12,
            xrLabel11,
            xrLabel7,
            xrLabel53,
            xrLabel9,
            xrLabel10,
            xrLabel6,
            xrLabel5,
            xrLabel4,
            xrLabel1,
            xrLabel2,
            xrLabel8,
            xrLabel15,
            xrLabel16,
            xrLabel18,
            xrLabel19,
            xrLabel20,
            xrLabel21,
            xrLabel23,
            lblDescricao,
            xrLabel25,
            tituloUnidade,
            lblLocalizacao,
            logotipoEmitente,
            dadosEmitente});
            Detail.Dpi = 254F;
            Detail.HeightF = 629.4793F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseBorders = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataHoraPrevisao", "{0:dd/MM/yyyy HH:mm}")});
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(1696.055F, 180.75F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(303.943F, 79.99991F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy HH:mm}")});
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1051.58F, 180.7501F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(300.1536F, 79.99995F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1351.734F, 180.7501F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(344.3215F, 80.00002F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Previsão de entrega:";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel91
            // 
            xrLabel91.BackColor = System.Drawing.Color.LightGray;
            xrLabel91.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel91.Dpi = 254F;
            xrLabel91.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            xrLabel91.LocationFloat = new DevExpress.Utils.PointFloat(89.085F, 579.4792F);
            xrLabel91.Name = "xrLabel91";
            xrLabel91.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel91.SizeF = new System.Drawing.SizeF(165.2324F, 49.99994F);
            xrLabel91.StylePriority.UseBackColor = false;
            xrLabel91.StylePriority.UseBorders = false;
            xrLabel91.StylePriority.UseFont = false;
            xrLabel91.StylePriority.UseTextAlignment = false;
            xrLabel91.Text = "Código";
            xrLabel91.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel119
            // 
            xrLabel119.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel119.Dpi = 254F;
            xrLabel119.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel119.LocationFloat = new DevExpress.Utils.PointFloat(1624.292F, 340.7499F);
            xrLabel119.Name = "xrLabel119";
            xrLabel119.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel119.SizeF = new System.Drawing.SizeF(54.40723F, 60F);
            xrLabel119.StylePriority.UseBorders = false;
            xrLabel119.StylePriority.UseFont = false;
            xrLabel119.StylePriority.UseTextAlignment = false;
            xrLabel119.Text = "IE:";
            xrLabel119.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel120
            // 
            xrLabel120.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel120.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.Ie.Numero")});
            xrLabel120.Dpi = 254F;
            xrLabel120.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel120.LocationFloat = new DevExpress.Utils.PointFloat(1678.699F, 340.7499F);
            xrLabel120.Name = "xrLabel120";
            xrLabel120.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel120.SizeF = new System.Drawing.SizeF(321.3007F, 60.00012F);
            xrLabel120.StylePriority.UseBorders = false;
            xrLabel120.StylePriority.UseFont = false;
            xrLabel120.StylePriority.UseTextAlignment = false;
            xrLabel120.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel120.WordWrap = false;
            // 
            // tituloRestante
            // 
            tituloRestante.BackColor = System.Drawing.Color.LightGray;
            tituloRestante.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            tituloRestante.Dpi = 254F;
            tituloRestante.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            tituloRestante.LocationFloat = new DevExpress.Utils.PointFloat(1679.086F, 579.4792F);
            tituloRestante.Name = "tituloRestante";
            tituloRestante.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            tituloRestante.SizeF = new System.Drawing.SizeF(141.2889F, 50F);
            tituloRestante.StylePriority.UseBackColor = false;
            tituloRestante.StylePriority.UseBorders = false;
            tituloRestante.StylePriority.UseFont = false;
            tituloRestante.StylePriority.UseTextAlignment = false;
            tituloRestante.Text = "Restante";
            tituloRestante.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // tituloEntregue
            // 
            tituloEntregue.BackColor = System.Drawing.Color.LightGray;
            tituloEntregue.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            tituloEntregue.Dpi = 254F;
            tituloEntregue.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            tituloEntregue.LocationFloat = new DevExpress.Utils.PointFloat(1537.797F, 579.4792F);
            tituloEntregue.Name = "tituloEntregue";
            tituloEntregue.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            tituloEntregue.SizeF = new System.Drawing.SizeF(141F, 50F);
            tituloEntregue.StylePriority.UseBackColor = false;
            tituloEntregue.StylePriority.UseBorders = false;
            tituloEntregue.StylePriority.UseFont = false;
            tituloEntregue.StylePriority.UseTextAlignment = false;
            tituloEntregue.Text = "Entregue";
            tituloEntregue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.Juridica.NomeFantasia")});
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(172.8512F, 400.75F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(1827.147F, 60F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel12.WordWrap = false;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(0.999968F, 400.75F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(171.8512F, 59.99994F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Fantasia:";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1.00002F, 459.4792F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(171.8512F, 59.99994F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Telefone:";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel53
            // 
            xrLabel53.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel53.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.TelefonePrincipal.Numero")});
            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(172.8512F, 459.4792F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel53.SizeF = new System.Drawing.SizeF(334.801F, 60F);
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UsePadding = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel53.WordWrap = false;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(507.6522F, 459.4793F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(235.3512F, 59.99994F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Celular(es):";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.CelularesToText")});
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(743.0034F, 459.4793F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(1256.995F, 60F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel10.WordWrap = false;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "VendedorResponsavel.Nome")});
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1108.785F, 260.75F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(891.22F, 80F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel6.WordWrap = false;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(930.9999F, 260.75F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(177.79F, 80F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Vendedor:";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "EndereçoEntregaOuPrincipal")});
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(177.532F, 519.4792F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(1822.47F, 60F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel4.WordWrap = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.999968F, 519.4791F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(176.53F, 60F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Endereço:";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(931F, 180.75F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 0, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(120.58F, 80F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Data:";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0.8731685F, 0F);
            xrLabel8.Multiline = true;
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(1999.127F, 81.75F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "ROMANEIO";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1.00002F, 340.75F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(137.97F, 60F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UsePadding = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Cliente:";
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.Nome")});
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(138.97F, 340.75F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(969.8199F, 60.00003F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel16.WordWrap = false;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1108.785F, 340.7501F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(171.5072F, 60F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "CNPJ/CPF:";
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel19.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa.CpfCnpj")});
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(1280.292F, 340.75F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(344F, 60F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(930.9998F, 81.75002F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(332.24F, 98.99998F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Nº do documento:";
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel21.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Numero", "{0:0000000000000}")});
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1263.238F, 81.74995F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(736.76F, 99.00005F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "xrLabel21";
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel23
            // 
            xrLabel23.BackColor = System.Drawing.Color.LightGray;
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0F, 579.4791F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(89.08498F, 49.99994F);
            xrLabel23.StylePriority.UseBackColor = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "Item";
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblDescricao
            // 
            lblDescricao.BackColor = System.Drawing.Color.LightGray;
            lblDescricao.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblDescricao.Dpi = 254F;
            lblDescricao.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            lblDescricao.LocationFloat = new DevExpress.Utils.PointFloat(254.3173F, 579.4792F);
            lblDescricao.Name = "lblDescricao";
            lblDescricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblDescricao.SizeF = new System.Drawing.SizeF(721.42F, 49.99994F);
            lblDescricao.StylePriority.UseBackColor = false;
            lblDescricao.StylePriority.UseBorders = false;
            lblDescricao.StylePriority.UseFont = false;
            lblDescricao.StylePriority.UseTextAlignment = false;
            lblDescricao.Text = "Produto";
            lblDescricao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            xrLabel25.BackColor = System.Drawing.Color.LightGray;
            xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1820.375F, 579.4792F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(179.6248F, 50F);
            xrLabel25.StylePriority.UseBackColor = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Qtd.";
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // tituloUnidade
            // 
            tituloUnidade.BackColor = System.Drawing.Color.LightGray;
            tituloUnidade.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            tituloUnidade.Dpi = 254F;
            tituloUnidade.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            tituloUnidade.LocationFloat = new DevExpress.Utils.PointFloat(1409.737F, 579.4793F);
            tituloUnidade.Name = "tituloUnidade";
            tituloUnidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            tituloUnidade.SizeF = new System.Drawing.SizeF(128.0598F, 49.99997F);
            tituloUnidade.StylePriority.UseBackColor = false;
            tituloUnidade.StylePriority.UseBorders = false;
            tituloUnidade.StylePriority.UseFont = false;
            tituloUnidade.StylePriority.UseTextAlignment = false;
            tituloUnidade.Text = "Und.";
            tituloUnidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblLocalizacao
            // 
            lblLocalizacao.BackColor = System.Drawing.Color.LightGray;
            lblLocalizacao.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblLocalizacao.Dpi = 254F;
            lblLocalizacao.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            lblLocalizacao.LocationFloat = new DevExpress.Utils.PointFloat(975.7373F, 579.4793F);
            lblLocalizacao.Name = "lblLocalizacao";
            lblLocalizacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblLocalizacao.SizeF = new System.Drawing.SizeF(434F, 50F);
            lblLocalizacao.StylePriority.UseBackColor = false;
            lblLocalizacao.StylePriority.UseBorders = false;
            lblLocalizacao.StylePriority.UseFont = false;
            lblLocalizacao.StylePriority.UseTextAlignment = false;
            lblLocalizacao.Text = "Localização";
            lblLocalizacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Borders = DevExpress.XtraPrinting.BorderSide.None;
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(1.00002F, 81.75002F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new System.Drawing.SizeF(930F, 259F);
            logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            logotipoEmitente.StylePriority.UseBorders = false;
            // 
            // dadosEmitente
            // 
            dadosEmitente.Borders = DevExpress.XtraPrinting.BorderSide.None;
            dadosEmitente.Dpi = 254F;
            dadosEmitente.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            dadosEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0.8731644F, 81.75003F);
            dadosEmitente.Name = "dadosEmitente";
            dadosEmitente.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 20, 20, 20, 254F);
            dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            dadosEmitente.SizeF = new System.Drawing.SizeF(930F, 259F);
            dadosEmitente.StylePriority.UseBorders = false;
            dadosEmitente.StylePriority.UseFont = false;
            dadosEmitente.StylePriority.UsePadding = false;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 50F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 50F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto);
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail1,
            GroupFooter1});
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            DetailReport.DataSourceRowChanged += new DevExpress.XtraReports.UI.DataSourceRowEventHandler(DetailReport_DataSourceRowChanged);
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            lblToDescricaoSemMarca,
            xrLabel92,
            lblRestante,
            lblEntregue,
            localizacao,
            xrLabel75,
            lblToDescricao,
            xrLabel33,
            unidade});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 43F;
            Detail1.Name = "Detail1";
            Detail1.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            SubBand1});
            // 
            // xrLabel92
            // 
            xrLabel92.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.ProdutoServico.CodigoInterno")});
            xrLabel92.Dpi = 254F;
            xrLabel92.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel92.LocationFloat = new DevExpress.Utils.PointFloat(89.08484F, 0F);
            xrLabel92.Name = "xrLabel92";
            xrLabel92.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel92.SizeF = new System.Drawing.SizeF(165.2324F, 42.99993F);
            xrLabel92.StylePriority.UseFont = false;
            xrLabel92.Text = "xrLabel92";
            // 
            // lblRestante
            // 
            lblRestante.Borders = DevExpress.XtraPrinting.BorderSide.None;
            lblRestante.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.QuantidadeRestanteImportacaoParcial", "{0:#0.00#}")});
            lblRestante.Dpi = 254F;
            lblRestante.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblRestante.LocationFloat = new DevExpress.Utils.PointFloat(1679.087F, 0F);
            lblRestante.Name = "lblRestante";
            lblRestante.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblRestante.SizeF = new System.Drawing.SizeF(141.288F, 43F);
            lblRestante.StylePriority.UseBorders = false;
            lblRestante.StylePriority.UseFont = false;
            lblRestante.StylePriority.UseTextAlignment = false;
            lblRestante.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblEntregue
            // 
            lblEntregue.Borders = DevExpress.XtraPrinting.BorderSide.None;
            lblEntregue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.QuantidadeImportadaImportacaoParcial", "{0:#0.00#}")});
            lblEntregue.Dpi = 254F;
            lblEntregue.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblEntregue.LocationFloat = new DevExpress.Utils.PointFloat(1537.798F, 0F);
            lblEntregue.Name = "lblEntregue";
            lblEntregue.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblEntregue.SizeF = new System.Drawing.SizeF(140.9995F, 43F);
            lblEntregue.StylePriority.UseBorders = false;
            lblEntregue.StylePriority.UseFont = false;
            lblEntregue.StylePriority.UseTextAlignment = false;
            lblEntregue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // localizacao
            // 
            localizacao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            localizacao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Localizacao.Descricao")});
            localizacao.Dpi = 254F;
            localizacao.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            localizacao.LocationFloat = new DevExpress.Utils.PointFloat(975.7373F, 0F);
            localizacao.Name = "localizacao";
            localizacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            localizacao.SizeF = new System.Drawing.SizeF(434F, 43F);
            localizacao.StylePriority.UseBorders = false;
            localizacao.StylePriority.UseFont = false;
            localizacao.StylePriority.UseTextAlignment = false;
            localizacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel75
            // 
            xrLabel75.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel75.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Numero")});
            xrLabel75.Dpi = 254F;
            xrLabel75.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel75.LocationFloat = new DevExpress.Utils.PointFloat(2.621109F, 0F);
            xrLabel75.Name = "xrLabel75";
            xrLabel75.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel75.SizeF = new System.Drawing.SizeF(86.46373F, 43F);
            xrLabel75.StylePriority.UseBorders = false;
            xrLabel75.StylePriority.UseFont = false;
            xrLabel75.StylePriority.UseTextAlignment = false;
            xrSummary1.Func = DevExpress.XtraReports.UI.SummaryFunc.RunningSum;
            xrLabel75.Summary = xrSummary1;
            xrLabel75.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblToDescricao
            // 
            lblToDescricao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            lblToDescricao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.toDescricao")});
            lblToDescricao.Dpi = 254F;
            lblToDescricao.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblToDescricao.LocationFloat = new DevExpress.Utils.PointFloat(254.3173F, 0F);
            lblToDescricao.Name = "lblToDescricao";
            lblToDescricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblToDescricao.SizeF = new System.Drawing.SizeF(721.42F, 43F);
            lblToDescricao.StylePriority.UseBorders = false;
            lblToDescricao.StylePriority.UseFont = false;
            lblToDescricao.StylePriority.UseTextAlignment = false;
            lblToDescricao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel33.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Quantidade", "{0:#0.00#}")});
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1820.375F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(176.8311F, 43F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "xrLabel33";
            xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // unidade
            // 
            unidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            unidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.UnidadeMedida.Sigla")});
            unidade.Dpi = 254F;
            unidade.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            unidade.LocationFloat = new DevExpress.Utils.PointFloat(1409.737F, 0F);
            unidade.Name = "unidade";
            unidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            unidade.SizeF = new System.Drawing.SizeF(128.0603F, 43F);
            unidade.StylePriority.UseBorders = false;
            unidade.StylePriority.UseFont = false;
            unidade.StylePriority.UseTextAlignment = false;
            unidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // SubBand1
            // 
            SubBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            DetalheEstoque,
            xrLine1});
            SubBand1.Dpi = 254F;
            SubBand1.HeightF = 6.291672F;
            SubBand1.Name = "SubBand1";
            // 
            // DetalheEstoque
            // 
            DetalheEstoque.Dpi = 254F;
            DetalheEstoque.LocationFloat = new DevExpress.Utils.PointFloat(1.896912F, 0F);
            DetalheEstoque.Name = "DetalheEstoque";
            DetalheEstoque.SizeF = new System.Drawing.SizeF(1995F, 1F);
            DetalheEstoque.BeforePrint += new System.Drawing.Printing.PrintEventHandler(DetalheEstoque_BeforePrint);
            // 
            // xrLine1
            // 
            xrLine1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLine1.Dpi = 254F;
            xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            xrLine1.LineWidth = 2;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(2.775106F, 1F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new System.Drawing.SizeF(1995.328F, 5.291672F);
            xrLine1.StylePriority.UseBorderDashStyle = false;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            lblMensagemRodape,
            somaRestante,
            somaEntregue,
            xrLabel80,
            lblQtdItensCancelados,
            xrLabel77,
            xrLabel62,
            xrLabel61});
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 257.1563F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.All;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0.1289063F, 225.7455F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new System.Drawing.SizeF(1999.869F, 31.4108F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // somaRestante
            // 
            somaRestante.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            somaRestante.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.QuantidadeRestanteImportacaoParcial")});
            somaRestante.Dpi = 254F;
            somaRestante.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            somaRestante.LocationFloat = new DevExpress.Utils.PointFloat(1679.087F, 0F);
            somaRestante.Name = "somaRestante";
            somaRestante.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            somaRestante.SizeF = new System.Drawing.SizeF(140.9991F, 50F);
            somaRestante.StylePriority.UseBorders = false;
            somaRestante.StylePriority.UseFont = false;
            somaRestante.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:#0.00#}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            somaRestante.Summary = xrSummary2;
            somaRestante.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // somaEntregue
            // 
            somaEntregue.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            somaEntregue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.QuantidadeImportadaImportacaoParcial")});
            somaEntregue.Dpi = 254F;
            somaEntregue.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            somaEntregue.LocationFloat = new DevExpress.Utils.PointFloat(1537.798F, 0F);
            somaEntregue.Name = "somaEntregue";
            somaEntregue.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            somaEntregue.SizeF = new System.Drawing.SizeF(140.9995F, 50F);
            somaEntregue.StylePriority.UseBorders = false;
            somaEntregue.StylePriority.UseFont = false;
            somaEntregue.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:#0.00#}";
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            somaEntregue.Summary = xrSummary3;
            somaEntregue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel80
            // 
            xrLabel80.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel80.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SomaDasQuantidadesDosItensNaoCancelados", "{0:#0.00#}")});
            xrLabel80.Dpi = 254F;
            xrLabel80.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            xrLabel80.LocationFloat = new DevExpress.Utils.PointFloat(1820.375F, 0F);
            xrLabel80.Name = "xrLabel80";
            xrLabel80.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel80.SizeF = new System.Drawing.SizeF(179.6249F, 50F);
            xrLabel80.StylePriority.UseBorders = false;
            xrLabel80.StylePriority.UseFont = false;
            xrLabel80.StylePriority.UseTextAlignment = false;
            xrSummary4.Func = DevExpress.XtraReports.UI.SummaryFunc.RunningSum;
            xrLabel80.Summary = xrSummary4;
            xrLabel80.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // lblQtdItensCancelados
            // 
            lblQtdItensCancelados.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            lblQtdItensCancelados.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadeDeItensNaoCancelados")});
            lblQtdItensCancelados.Dpi = 254F;
            lblQtdItensCancelados.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblQtdItensCancelados.LocationFloat = new DevExpress.Utils.PointFloat(608.5565F, 0F);
            lblQtdItensCancelados.Name = "lblQtdItensCancelados";
            lblQtdItensCancelados.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblQtdItensCancelados.SizeF = new System.Drawing.SizeF(929.2405F, 49.99998F);
            lblQtdItensCancelados.StylePriority.UseBorders = false;
            lblQtdItensCancelados.StylePriority.UseFont = false;
            lblQtdItensCancelados.StylePriority.UseTextAlignment = false;
            xrSummary5.Func = DevExpress.XtraReports.UI.SummaryFunc.RunningSum;
            lblQtdItensCancelados.Summary = xrSummary5;
            lblQtdItensCancelados.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel77
            // 
            xrLabel77.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel77.Dpi = 254F;
            xrLabel77.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrLabel77.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel77.Name = "xrLabel77";
            xrLabel77.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel77.SizeF = new System.Drawing.SizeF(608.5565F, 50F);
            xrLabel77.StylePriority.UseBorders = false;
            xrLabel77.StylePriority.UseFont = false;
            xrLabel77.StylePriority.UsePadding = false;
            xrLabel77.StylePriority.UseTextAlignment = false;
            xrLabel77.Text = "Quantidade de item(ns) não cancelado(s):";
            xrLabel77.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel62
            // 
            xrLabel62.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel62.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Observacao", "{0:#,0.00}")});
            xrLabel62.Dpi = 254F;
            xrLabel62.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel62.LocationFloat = new DevExpress.Utils.PointFloat(0F, 99.96526F);
            xrLabel62.Name = "xrLabel62";
            xrLabel62.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel62.SizeF = new System.Drawing.SizeF(1999.998F, 125.7802F);
            xrLabel62.StylePriority.UseBorders = false;
            xrLabel62.StylePriority.UseFont = false;
            xrLabel62.StylePriority.UseTextAlignment = false;
            xrLabel62.Text = "xrLabel62";
            xrLabel62.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel61
            // 
            xrLabel61.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel61.Dpi = 254F;
            xrLabel61.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel61.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50.00005F);
            xrLabel61.Name = "xrLabel61";
            xrLabel61.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel61.SizeF = new System.Drawing.SizeF(2000F, 50.00004F);
            xrLabel61.StylePriority.UseBorders = false;
            xrLabel61.StylePriority.UseFont = false;
            xrLabel61.StylePriority.UseTextAlignment = false;
            xrLabel61.Text = "Observações:";
            xrLabel61.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // toDescricao
            // 
            toDescricao.DataMember = "Itens";
            toDescricao.Expression = "Iif([Cancelado], Concat('(Cancelado)', [ToCodigoDescricao]), Iif(IsNullOrEmpty([ObservacaoDigitada]), [ToCodigoDescricao],Concat([ToCodigoDescricao], ' Obs.: ', [ObservacaoDigitada])))";
            toDescricao.Name = "toDescricao";
            // 
            // xrCrossBandLine1
            // 
            xrCrossBandLine1.Dpi = 254F;
            xrCrossBandLine1.EndBand = GroupFooter1;
            xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine1.Name = "xrCrossBandLine1";
            xrCrossBandLine1.StartBand = Detail1;
            xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine1.WidthF = 3.112745F;
            // 
            // xrCrossBandLine2
            // 
            xrCrossBandLine2.Dpi = 254F;
            xrCrossBandLine2.EndBand = GroupFooter1;
            xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(1997.21F, 0F);
            xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(1997.21F, 0F);
            xrCrossBandLine2.Name = "xrCrossBandLine2";
            xrCrossBandLine2.StartBand = Detail1;
            xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(1997.21F, 0F);
            xrCrossBandLine2.WidthF = 3F;
            // 
            // EndereçoEntregaOuPrincipal
            // 
            EndereçoEntregaOuPrincipal.Expression = "Iif(IsNullOrEmpty([Pessoa.EnderecoEntrega.ToText]), [Pessoa.EnderecoPrincipal.ToText], [Pessoa.EnderecoEntregaPrincipal.ToText])";
            EndereçoEntregaOuPrincipal.Name = "EndereçoEntregaOuPrincipal";
            // 
            // xrCrossBandLine3
            // 
            xrCrossBandLine3.Dpi = 254F;
            xrCrossBandLine3.EndBand = Detail;
            xrCrossBandLine3.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 628F);
            xrCrossBandLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine3.Name = "xrCrossBandLine3";
            xrCrossBandLine3.StartBand = Detail;
            xrCrossBandLine3.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine3.WidthF = 3F;
            // 
            // toDescricaoSemMarca
            // 
            toDescricaoSemMarca.DataMember = "Itens";
            toDescricaoSemMarca.Expression = resources.GetString("toDescricaoSemMarca.Expression");
            toDescricaoSemMarca.Name = "toDescricaoSemMarca";
            // 
            // lblToDescricaoSemMarca
            // 
            lblToDescricaoSemMarca.Borders = DevExpress.XtraPrinting.BorderSide.None;
            lblToDescricaoSemMarca.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.toDescricaoSemMarca")});
            lblToDescricaoSemMarca.Dpi = 254F;
            lblToDescricaoSemMarca.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblToDescricaoSemMarca.LocationFloat = new DevExpress.Utils.PointFloat(254.3173F, 0F);
            lblToDescricaoSemMarca.Name = "lblToDescricaoSemMarca";
            lblToDescricaoSemMarca.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblToDescricaoSemMarca.SizeF = new System.Drawing.SizeF(721.42F, 43F);
            lblToDescricaoSemMarca.StylePriority.UseBorders = false;
            lblToDescricaoSemMarca.StylePriority.UseFont = false;
            lblToDescricaoSemMarca.StylePriority.UseTextAlignment = false;
            lblToDescricaoSemMarca.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // RelatorioRomaneio
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            DetailReport});
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            toDescricao,
            EndereçoEntregaOuPrincipal,
            toDescricaoSemMarca});
            CrossBandControls.AddRange(new DevExpress.XtraReports.UI.XRCrossBandControl[] {
            xrCrossBandLine3,
            xrCrossBandLine2,
            xrCrossBandLine1});
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            BeforePrint += new System.Drawing.Printing.PrintEventHandler(RelatorioPedidoVenda_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)dadosEmitente).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRPictureBox logotipoEmitente;
        private DevExpress.XtraReports.UI.XRRichText dadosEmitente;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel lblDescricao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel tituloUnidade;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel lblToDescricao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel unidade;
        private DevExpress.XtraReports.UI.CalculatedField toDescricao;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel62;
        private DevExpress.XtraReports.UI.XRLabel xrLabel61;
        private DevExpress.XtraReports.UI.XRLabel lblLocalizacao;
        private DevExpress.XtraReports.UI.XRLabel localizacao;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine1;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel77;
        private DevExpress.XtraReports.UI.XRLabel lblQtdItensCancelados;
        private DevExpress.XtraReports.UI.XRLabel xrLabel80;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.CalculatedField EndereçoEntregaOuPrincipal;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel75;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel tituloRestante;
        private DevExpress.XtraReports.UI.XRLabel tituloEntregue;
        private DevExpress.XtraReports.UI.XRLabel lblRestante;
        private DevExpress.XtraReports.UI.XRLabel lblEntregue;
        private DevExpress.XtraReports.UI.XRLabel somaRestante;
        private DevExpress.XtraReports.UI.XRLabel somaEntregue;
        private DevExpress.XtraReports.UI.XRLabel xrLabel119;
        private DevExpress.XtraReports.UI.XRLabel xrLabel120;
        private DevExpress.XtraReports.UI.XRLabel xrLabel91;
        private DevExpress.XtraReports.UI.XRLabel xrLabel92;
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;
        private DevExpress.XtraReports.UI.XRSubreport DetalheEstoque;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.CalculatedField toDescricaoSemMarca;
        private DevExpress.XtraReports.UI.XRLabel lblToDescricaoSemMarca;
    }
}
