namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Reports.EspelhoMdfe
{
    partial class EspelhoMdfeCiot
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
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.condutNome = new DevExpress.XtraReports.UI.XRLabel();
            this.condutDocumento = new DevExpress.XtraReports.UI.XRLabel();
            this.cpfCondutor = new DevExpress.XtraReports.UI.CalculatedField();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.Expanded = false;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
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
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto);
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1});
            this.DetailReport.DataMember = "ContasFrete";
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.condutNome,
            this.condutDocumento});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 58.42F;
            this.Detail1.Name = "Detail1";
            // 
            // condutNome
            // 
            this.condutNome.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.condutNome.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ContasFrete.CodigoResponsavel")});
            this.condutNome.Dpi = 254F;
            this.condutNome.LocationFloat = new DevExpress.Utils.PointFloat(353F, 0F);
            this.condutNome.Name = "condutNome";
            this.condutNome.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.condutNome.SizeF = new System.Drawing.SizeF(505F, 58.42F);
            this.condutNome.StylePriority.UseBorders = false;
            this.condutNome.StylePriority.UseTextAlignment = false;
            this.condutNome.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // condutDocumento
            // 
            this.condutDocumento.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.condutDocumento.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ContasFrete.DocumentoResponsavel")});
            this.condutDocumento.Dpi = 254F;
            this.condutDocumento.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.condutDocumento.Name = "condutDocumento";
            this.condutDocumento.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.condutDocumento.SizeF = new System.Drawing.SizeF(353F, 58.42F);
            this.condutDocumento.StylePriority.UseBorders = false;
            this.condutDocumento.StylePriority.UseTextAlignment = false;
            this.condutDocumento.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // cpfCondutor
            // 
            this.cpfCondutor.DataMember = "MDFe.InfMDFe.InfModal.Rodoviario.VeicTracao.Condutor";
            this.cpfCondutor.Expression = "Substring([Cpf], 0 , 3 ) + \'.\' +\r\nSubstring([Cpf], 3 , 3 ) + \'.\' +\r\nSubstring([Cp" +
    "f], 6 , 3 ) + \'-\' +\r\nSubstring([Cpf], 9 , 2 )";
            this.cpfCondutor.Name = "cpfCondutor";
            // 
            // EspelhoMdfeCiot
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.cpfCondutor});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2794;
            this.PageWidth = 858;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel condutDocumento;
        private DevExpress.XtraReports.UI.XRLabel condutNome;
        private DevExpress.XtraReports.UI.CalculatedField cpfCondutor;
    }
}
