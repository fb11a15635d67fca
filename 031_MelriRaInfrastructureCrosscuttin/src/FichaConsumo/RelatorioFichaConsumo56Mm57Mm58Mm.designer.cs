namespace MelriRa.Infrastructure.Crosscutting.Report.FichaConsumo
{
    partial class RelatorioFichaConsumo56Mm57Mm58Mm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Method required for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qRCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatorioFichaConsumo56Mm57Mm58Mm));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.mensagemRodapeEtiquetaConsumo = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.bandCabecalho = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.referencia = new DevExpress.XtraReports.UI.XRLabel();
            this.qrCode = new DevExpress.XtraReports.UI.XRBarCode();
            this.validade = new DevExpress.XtraReports.UI.XRLabel();
            this.senha = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRichText13 = new DevExpress.XtraReports.UI.XRRichText();
            this.painelEmitente = new DevExpress.XtraReports.UI.XRPanel();
            this.lblFantasia = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTitulo = new DevExpress.XtraReports.UI.XRLabel();
            this.logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            this.documento = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            this.DataHoraImpressao = new DevExpress.XtraReports.UI.CalculatedField();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.mensagemRodapeEtiquetaConsumo});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 37.8365F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // mensagemRodapeEtiquetaConsumo
            // 
            this.mensagemRodapeEtiquetaConsumo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.mensagemRodapeEtiquetaConsumo.Dpi = 254F;
            this.mensagemRodapeEtiquetaConsumo.Font = new System.Drawing.Font("Arial", 8F);
            this.mensagemRodapeEtiquetaConsumo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.mensagemRodapeEtiquetaConsumo.Multiline = true;
            this.mensagemRodapeEtiquetaConsumo.Name = "mensagemRodapeEtiquetaConsumo";
            this.mensagemRodapeEtiquetaConsumo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.mensagemRodapeEtiquetaConsumo.SizeF = new System.Drawing.SizeF(500.0001F, 5.291668F);
            this.mensagemRodapeEtiquetaConsumo.StylePriority.UseBorders = false;
            this.mensagemRodapeEtiquetaConsumo.StylePriority.UseFont = false;
            this.mensagemRodapeEtiquetaConsumo.StylePriority.UseTextAlignment = false;
            this.mensagemRodapeEtiquetaConsumo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 3.458445F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bandCabecalho
            // 
            this.bandCabecalho.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.referencia,
            this.qrCode,
            this.validade,
            this.senha,
            this.xrLabel1,
            this.xrRichText13,
            this.painelEmitente,
            this.lblTitulo,
            this.logotipoEmitente,
            this.documento});
            this.bandCabecalho.Dpi = 254F;
            this.bandCabecalho.Font = new System.Drawing.Font("Arial", 8F);
            this.bandCabecalho.HeightF = 470.2917F;
            this.bandCabecalho.Name = "bandCabecalho";
            this.bandCabecalho.StylePriority.UseFont = false;
            // 
            // referencia
            // 
            this.referencia.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.referencia.Dpi = 254F;
            this.referencia.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.referencia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 450F);
            this.referencia.Multiline = true;
            this.referencia.Name = "referencia";
            this.referencia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.referencia.SizeF = new System.Drawing.SizeF(500.0011F, 5.291667F);
            this.referencia.StylePriority.UseBorders = false;
            this.referencia.StylePriority.UseFont = false;
            this.referencia.StylePriority.UseTextAlignment = false;
            this.referencia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // qrCode
            // 
            this.qrCode.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.qrCode.AutoModule = true;
            this.qrCode.Dpi = 254F;
            this.qrCode.LocationFloat = new DevExpress.Utils.PointFloat(0F, 432.7741F);
            this.qrCode.Module = 5.08F;
            this.qrCode.Name = "qrCode";
            this.qrCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.qrCode.ShowText = false;
            this.qrCode.SizeF = new System.Drawing.SizeF(500F, 5.291656F);
            this.qrCode.StylePriority.UsePadding = false;
            this.qrCode.StylePriority.UseTextAlignment = false;
            qRCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this.qrCode.Symbology = qRCodeGenerator1;
            this.qrCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // validade
            // 
            this.validade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.validade.Dpi = 254F;
            this.validade.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.validade.LocationFloat = new DevExpress.Utils.PointFloat(0F, 465F);
            this.validade.Multiline = true;
            this.validade.Name = "validade";
            this.validade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.validade.SizeF = new System.Drawing.SizeF(500.0022F, 5.291667F);
            this.validade.StylePriority.UseBorders = false;
            this.validade.StylePriority.UseFont = false;
            this.validade.StylePriority.UseTextAlignment = false;
            this.validade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // senha
            // 
            this.senha.BackColor = System.Drawing.Color.Transparent;
            this.senha.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.senha.Dpi = 254F;
            this.senha.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.senha.LocationFloat = new DevExpress.Utils.PointFloat(0F, 349.9616F);
            this.senha.Multiline = true;
            this.senha.Name = "senha";
            this.senha.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.senha.SizeF = new System.Drawing.SizeF(500.0011F, 5F);
            this.senha.StylePriority.UseBackColor = false;
            this.senha.StylePriority.UseBorderDashStyle = false;
            this.senha.StylePriority.UseFont = false;
            this.senha.StylePriority.UseTextAlignment = false;
            this.senha.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.Black;
            this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Informacao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.ForeColor = System.Drawing.Color.White;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 255.5032F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(500.0011F, 94.45839F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrRichText13
            // 
            this.xrRichText13.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText13.Dpi = 254F;
            this.xrRichText13.Font = new System.Drawing.Font("Arial", 8F);
            this.xrRichText13.LocationFloat = new DevExpress.Utils.PointFloat(0.001099021F, 386.9616F);
            this.xrRichText13.Name = "xrRichText13";
            this.xrRichText13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            this.xrRichText13.SizeF = new System.Drawing.SizeF(500.0011F, 32F);
            this.xrRichText13.StylePriority.UseBorderDashStyle = false;
            this.xrRichText13.StylePriority.UseBorders = false;
            this.xrRichText13.StylePriority.UseFont = false;
            this.xrRichText13.StylePriority.UsePadding = false;
            // 
            // painelEmitente
            // 
            this.painelEmitente.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblFantasia});
            this.painelEmitente.Dpi = 254F;
            this.painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.painelEmitente.Name = "painelEmitente";
            this.painelEmitente.SizeF = new System.Drawing.SizeF(500F, 195F);
            // 
            // lblFantasia
            // 
            this.lblFantasia.Dpi = 254F;
            this.lblFantasia.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFantasia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2.107712F);
            this.lblFantasia.Name = "lblFantasia";
            this.lblFantasia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblFantasia.SizeF = new System.Drawing.SizeF(500F, 195F);
            this.lblFantasia.StylePriority.UseFont = false;
            this.lblFantasia.StylePriority.UseTextAlignment = false;
            this.lblFantasia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTitulo.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblTitulo.Dpi = 254F;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 207.0834F);
            this.lblTitulo.Multiline = true;
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTitulo.SizeF = new System.Drawing.SizeF(500F, 37.8365F);
            this.lblTitulo.StylePriority.UseBackColor = false;
            this.lblTitulo.StylePriority.UseBorderDashStyle = false;
            this.lblTitulo.StylePriority.UseFont = false;
            this.lblTitulo.StylePriority.UseTextAlignment = false;
            this.lblTitulo.Text = "FICHA DE CONSUMO";
            this.lblTitulo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 2.107709F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new System.Drawing.SizeF(500F, 195F);
            this.logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // documento
            // 
            this.documento.BackColor = System.Drawing.Color.Transparent;
            this.documento.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.documento.Dpi = 254F;
            this.documento.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.documento.LocationFloat = new DevExpress.Utils.PointFloat(0.0001220703F, 354.9616F);
            this.documento.Multiline = true;
            this.documento.Name = "documento";
            this.documento.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.documento.SizeF = new System.Drawing.SizeF(500F, 32F);
            this.documento.StylePriority.UseBackColor = false;
            this.documento.StylePriority.UseBorderDashStyle = false;
            this.documento.StylePriority.UseFont = false;
            this.documento.StylePriority.UseTextAlignment = false;
            this.documento.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblMensagemRodape});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 82.93745F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new System.Drawing.Font("Arial", 6.75F);
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 9.000016F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new System.Drawing.SizeF(500.0011F, 63.3541F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // DataHoraImpressao
            // 
            this.DataHoraImpressao.Expression = "Now()";
            this.DataHoraImpressao.Name = "DataHoraImpressao";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Report.Models.LinhaImpresso);
            // 
            // RelatorioFichaConsumo56Mm57Mm58Mm
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.bandCabecalho,
            this.GroupFooter1});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.DataHoraImpressao});
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(35, 0, 0, 3);
            this.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.PageHeight = 2969;
            this.PageWidth = 570;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.RollPaper = true;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraReports.UI.ReportHeaderBand bandCabecalho;
        private DevExpress.XtraReports.UI.XRLabel lblTitulo;
        private DevExpress.XtraReports.UI.XRPictureBox logotipoEmitente;
        private DevExpress.XtraReports.UI.XRRichText xrRichText13;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.CalculatedField DataHoraImpressao;
        private DevExpress.XtraReports.UI.XRPanel painelEmitente;
        private DevExpress.XtraReports.UI.XRLabel lblFantasia;
        private DevExpress.XtraReports.UI.XRLabel mensagemRodapeEtiquetaConsumo;
        private DevExpress.XtraReports.UI.XRLabel documento;
        private DevExpress.XtraReports.UI.XRLabel senha;
        private DevExpress.XtraReports.UI.XRBarCode qrCode;
        private DevExpress.XtraReports.UI.XRLabel validade;
        private DevExpress.XtraReports.UI.XRLabel referencia;
    }
}
