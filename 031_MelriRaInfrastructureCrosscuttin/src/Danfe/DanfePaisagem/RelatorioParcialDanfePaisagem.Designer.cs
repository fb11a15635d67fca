namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem
{
    partial class RelatorioParcialDanfePaisagem
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRPictureBox logotipoEmitente;
        private DevExpress.XtraReports.UI.XRRichText dadosEmitente;
        private DevExpress.XtraReports.UI.XRLabel xrLabelFone;
        private DevExpress.XtraReports.UI.XRLabel lblDataEntradaSaida;
        private DevExpress.XtraReports.UI.SubBand Retirada;
        private DevExpress.XtraReports.UI.SubBand Entrega;
        private DevExpress.XtraReports.UI.SubBand Cobrança;
        private DevExpress.XtraReports.UI.SubBand DetailTotal;
        private DevExpress.XtraReports.UI.XRLabel xrLabel103;
        private DevExpress.XtraReports.UI.XRLabel xrLabel104;
        private DevExpress.XtraReports.UI.XRLabel xrLabel140;
        private DevExpress.XtraReports.UI.XRLabel xrLabel156;
        private DevExpress.XtraReports.UI.XRLabel xrLabel157;
        private DevExpress.XtraReports.UI.XRLabel xrLabel158;
        private DevExpress.XtraReports.UI.XRLabel xrLabel159;
        private DevExpress.XtraReports.UI.XRLabel xrLabel160;
        private DevExpress.XtraReports.UI.XRLabel xrLabel161;
        private DevExpress.XtraReports.UI.XRLabel xrLabel162;
        private DevExpress.XtraReports.UI.XRLabel xrLabel163;
        private DevExpress.XtraReports.UI.SubBand Transportador;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand detailVolumesTransportados;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.XRLabel lblDadosDosProdutos;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRPanel panelPageFooter;
        private DevExpress.XtraReports.UI.XRPanel panelIssqn;
        private DevExpress.XtraReports.UI.XRPanel panelDadosAdicionais;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemSefaz;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;

        #region Designer generated code

        /// <summary>
        /// Creates the bands and controls that the code-behind uses and puts each in its band.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            this.dadosEmitente = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabelFone = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDataEntradaSaida = new DevExpress.XtraReports.UI.XRLabel();
            this.Retirada = new DevExpress.XtraReports.UI.SubBand();
            this.Entrega = new DevExpress.XtraReports.UI.SubBand();
            this.Cobrança = new DevExpress.XtraReports.UI.SubBand();
            this.DetailTotal = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel103 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel104 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel140 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel156 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel157 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel158 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel159 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel160 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel161 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel162 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel163 = new DevExpress.XtraReports.UI.XRLabel();
            this.Transportador = new DevExpress.XtraReports.UI.SubBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.detailVolumesTransportados = new DevExpress.XtraReports.UI.DetailBand();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.lblDadosDosProdutos = new DevExpress.XtraReports.UI.XRLabel();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.panelPageFooter = new DevExpress.XtraReports.UI.XRPanel();
            this.panelIssqn = new DevExpress.XtraReports.UI.XRPanel();
            this.panelDadosAdicionais = new DevExpress.XtraReports.UI.XRPanel();
            this.lblMensagemSefaz = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.logotipoEmitente,
            this.dadosEmitente,
            this.xrLabelFone,
            this.lblDataEntradaSaida});
            this.Detail.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.Retirada,
            this.Entrega,
            this.Cobrança,
            this.DetailTotal,
            this.Transportador});
            this.Detail.Dpi = 254F;
            this.Detail.Name = "Detail";
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.Name = "logotipoEmitente";
            // 
            // dadosEmitente
            // 
            this.dadosEmitente.Dpi = 254F;
            this.dadosEmitente.Name = "dadosEmitente";
            // 
            // xrLabelFone
            // 
            this.xrLabelFone.Dpi = 254F;
            this.xrLabelFone.Name = "xrLabelFone";
            // 
            // lblDataEntradaSaida
            // 
            this.lblDataEntradaSaida.Dpi = 254F;
            this.lblDataEntradaSaida.Name = "lblDataEntradaSaida";
            this.lblDataEntradaSaida.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Ide.dhSaiEnt", "{0:dd/MM/yyyy}")});
            // 
            // Retirada
            // 
            this.Retirada.Dpi = 254F;
            this.Retirada.Name = "Retirada";
            // 
            // Entrega
            // 
            this.Entrega.Dpi = 254F;
            this.Entrega.Name = "Entrega";
            // 
            // Cobrança
            // 
            this.Cobrança.Dpi = 254F;
            this.Cobrança.Name = "Cobrança";
            // 
            // DetailTotal
            // 
            this.DetailTotal.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel103,
            this.xrLabel104,
            this.xrLabel140,
            this.xrLabel156,
            this.xrLabel157,
            this.xrLabel158,
            this.xrLabel159,
            this.xrLabel160,
            this.xrLabel161,
            this.xrLabel162,
            this.xrLabel163});
            this.DetailTotal.Dpi = 254F;
            this.DetailTotal.Name = "DetailTotal";
            // 
            // xrLabel103
            // 
            this.xrLabel103.Dpi = 254F;
            this.xrLabel103.Name = "xrLabel103";
            // 
            // xrLabel104
            // 
            this.xrLabel104.Dpi = 254F;
            this.xrLabel104.Name = "xrLabel104";
            // 
            // xrLabel140
            // 
            this.xrLabel140.Dpi = 254F;
            this.xrLabel140.Name = "xrLabel140";
            // 
            // xrLabel156
            // 
            this.xrLabel156.Dpi = 254F;
            this.xrLabel156.Name = "xrLabel156";
            // 
            // xrLabel157
            // 
            this.xrLabel157.Dpi = 254F;
            this.xrLabel157.Name = "xrLabel157";
            // 
            // xrLabel158
            // 
            this.xrLabel158.Dpi = 254F;
            this.xrLabel158.Name = "xrLabel158";
            // 
            // xrLabel159
            // 
            this.xrLabel159.Dpi = 254F;
            this.xrLabel159.Name = "xrLabel159";
            // 
            // xrLabel160
            // 
            this.xrLabel160.Dpi = 254F;
            this.xrLabel160.Name = "xrLabel160";
            // 
            // xrLabel161
            // 
            this.xrLabel161.Dpi = 254F;
            this.xrLabel161.Name = "xrLabel161";
            // 
            // xrLabel162
            // 
            this.xrLabel162.Dpi = 254F;
            this.xrLabel162.Name = "xrLabel162";
            // 
            // xrLabel163
            // 
            this.xrLabel163.Dpi = 254F;
            this.xrLabel163.Name = "xrLabel163";
            // 
            // Transportador
            // 
            this.Transportador.Dpi = 254F;
            this.Transportador.Name = "Transportador";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.detailVolumesTransportados});
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.DataMember = "NFe.InfNFe.Transp.Vol";
            this.DetailReport.Level = 0;
            // 
            // detailVolumesTransportados
            // 
            this.detailVolumesTransportados.Dpi = 254F;
            this.detailVolumesTransportados.Name = "detailVolumesTransportados";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2});
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Name = "DetailReport1";
            this.DetailReport1.Level = 1;
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblDadosDosProdutos});
            this.Detail2.Dpi = 254F;
            this.Detail2.Name = "Detail2";
            // 
            // lblDadosDosProdutos
            // 
            this.lblDadosDosProdutos.Dpi = 254F;
            this.lblDadosDosProdutos.Name = "lblDadosDosProdutos";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.panelPageFooter});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.Name = "PageFooter";
            // 
            // panelPageFooter
            // 
            this.panelPageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.panelIssqn,
            this.panelDadosAdicionais,
            this.lblMensagemRodape});
            this.panelPageFooter.Dpi = 254F;
            this.panelPageFooter.Name = "panelPageFooter";
            // 
            // panelIssqn
            // 
            this.panelIssqn.Dpi = 254F;
            this.panelIssqn.Name = "panelIssqn";
            // 
            // panelDadosAdicionais
            // 
            this.panelDadosAdicionais.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblMensagemSefaz});
            this.panelDadosAdicionais.Dpi = 254F;
            this.panelDadosAdicionais.Name = "panelDadosAdicionais";
            // 
            // lblMensagemSefaz
            // 
            this.lblMensagemSefaz.Dpi = 254F;
            this.lblMensagemSefaz.Name = "lblMensagemSefaz";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            // 
            // RelatorioParcialDanfePaisagem
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail,
            this.DetailReport,
            this.DetailReport1,
            this.PageFooter});
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnBeforePrint);
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 40);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
