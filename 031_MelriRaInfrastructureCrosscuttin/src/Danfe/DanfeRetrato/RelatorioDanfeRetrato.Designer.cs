namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato
{
    partial class RelatorioDanfeRetrato
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRPictureBox logotipoEmitente;
        private DevExpress.XtraReports.UI.XRRichText dadosEmitente;
        private DevExpress.XtraReports.UI.XRLabel lblRazaoSocial;
        private DevExpress.XtraReports.UI.XRLabel lblEnderecoDestinatario;
        private DevExpress.XtraReports.UI.XRLabel lblBairro;
        private DevExpress.XtraReports.UI.XRLabel lblMunicipio;
        private DevExpress.XtraReports.UI.XRLabel xrLabelFone;
        private DevExpress.XtraReports.UI.XRLabel lblDataEntradaSaida;
        private DevExpress.XtraReports.UI.XRLabel lblHoraEntradaSaida;
        private DevExpress.XtraReports.UI.SubBand Retirada;
        private DevExpress.XtraReports.UI.SubBand Entrega;
        private DevExpress.XtraReports.UI.XRLabel lblEnderecoEntrega;
        private DevExpress.XtraReports.UI.XRLabel lblBairroEntrega;
        private DevExpress.XtraReports.UI.XRLabel lblComplementoEntrega;
        private DevExpress.XtraReports.UI.XRLabel lblMunicipioEntrega;
        private DevExpress.XtraReports.UI.SubBand Cobrança;
        private DevExpress.XtraReports.UI.XRSubreport danfeDuplicatas;
        private DevExpress.XtraReports.UI.SubBand DetailTotal;
        private DevExpress.XtraReports.UI.XRLabel xrLabel103;
        private DevExpress.XtraReports.UI.XRLabel xrLabel104;
        private DevExpress.XtraReports.UI.XRLabel xrLabel128;
        private DevExpress.XtraReports.UI.XRLabel xrLabel151;
        private DevExpress.XtraReports.UI.XRLabel xrLabel152;
        private DevExpress.XtraReports.UI.XRLabel xrLabel153;
        private DevExpress.XtraReports.UI.XRLabel xrLabel154;
        private DevExpress.XtraReports.UI.XRLabel xrLabel155;
        private DevExpress.XtraReports.UI.XRLabel xrLabel156;
        private DevExpress.XtraReports.UI.XRLabel xrLabel157;
        private DevExpress.XtraReports.UI.XRLabel xrLabel158;
        private DevExpress.XtraReports.UI.SubBand Transportador;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand detailVolumesTransportados;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRSubreport danfeProdutosEServicos;
        private DevExpress.XtraReports.UI.XRPanel panelIssqn;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemSefaz;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;
        private System.Windows.Forms.BindingSource bindingSource;

        #region Designer generated code

        /// <summary>
        /// Creates the bands and controls that the code-behind uses and puts each in its band.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            this.dadosEmitente = new DevExpress.XtraReports.UI.XRRichText();
            this.lblRazaoSocial = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEnderecoDestinatario = new DevExpress.XtraReports.UI.XRLabel();
            this.lblBairro = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMunicipio = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelFone = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDataEntradaSaida = new DevExpress.XtraReports.UI.XRLabel();
            this.lblHoraEntradaSaida = new DevExpress.XtraReports.UI.XRLabel();
            this.Retirada = new DevExpress.XtraReports.UI.SubBand();
            this.Entrega = new DevExpress.XtraReports.UI.SubBand();
            this.lblEnderecoEntrega = new DevExpress.XtraReports.UI.XRLabel();
            this.lblBairroEntrega = new DevExpress.XtraReports.UI.XRLabel();
            this.lblComplementoEntrega = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMunicipioEntrega = new DevExpress.XtraReports.UI.XRLabel();
            this.Cobrança = new DevExpress.XtraReports.UI.SubBand();
            this.danfeDuplicatas = new DevExpress.XtraReports.UI.XRSubreport();
            this.DetailTotal = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel103 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel104 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel128 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel151 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel152 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel153 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel154 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel155 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel156 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel157 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel158 = new DevExpress.XtraReports.UI.XRLabel();
            this.Transportador = new DevExpress.XtraReports.UI.SubBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.detailVolumesTransportados = new DevExpress.XtraReports.UI.DetailBand();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.danfeProdutosEServicos = new DevExpress.XtraReports.UI.XRSubreport();
            this.panelIssqn = new DevExpress.XtraReports.UI.XRPanel();
            this.lblMensagemSefaz = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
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
            // ReportHeader
            // 
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // PageHeader
            // 
            this.PageHeader.Dpi = 254F;
            this.PageHeader.Name = "PageHeader";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.logotipoEmitente,
            this.dadosEmitente,
            this.lblRazaoSocial,
            this.lblEnderecoDestinatario,
            this.lblBairro,
            this.lblMunicipio,
            this.xrLabelFone,
            this.lblDataEntradaSaida,
            this.lblHoraEntradaSaida});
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
            // lblRazaoSocial
            // 
            this.lblRazaoSocial.Dpi = 254F;
            this.lblRazaoSocial.Name = "lblRazaoSocial";
            this.lblRazaoSocial.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Dest.xNome")});
            // 
            // lblEnderecoDestinatario
            // 
            this.lblEnderecoDestinatario.Dpi = 254F;
            this.lblEnderecoDestinatario.Name = "lblEnderecoDestinatario";
            this.lblEnderecoDestinatario.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Dest.enderDest.xLgr")});
            // 
            // lblBairro
            // 
            this.lblBairro.Dpi = 254F;
            this.lblBairro.Name = "lblBairro";
            this.lblBairro.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Dest.enderDest.xBairro")});
            // 
            // lblMunicipio
            // 
            this.lblMunicipio.Dpi = 254F;
            this.lblMunicipio.Name = "lblMunicipio";
            this.lblMunicipio.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Dest.enderDest.xMun")});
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
            // lblHoraEntradaSaida
            // 
            this.lblHoraEntradaSaida.Dpi = 254F;
            this.lblHoraEntradaSaida.Name = "lblHoraEntradaSaida";
            this.lblHoraEntradaSaida.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Ide.dhSaiEnt", "{0:HH:mm:ss}")});
            // 
            // Retirada
            // 
            this.Retirada.Dpi = 254F;
            this.Retirada.Name = "Retirada";
            // 
            // Entrega
            // 
            this.Entrega.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblEnderecoEntrega,
            this.lblBairroEntrega,
            this.lblComplementoEntrega,
            this.lblMunicipioEntrega});
            this.Entrega.Dpi = 254F;
            this.Entrega.Name = "Entrega";
            // 
            // lblEnderecoEntrega
            // 
            this.lblEnderecoEntrega.Dpi = 254F;
            this.lblEnderecoEntrega.Name = "lblEnderecoEntrega";
            this.lblEnderecoEntrega.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Entrega.xLgr")});
            // 
            // lblBairroEntrega
            // 
            this.lblBairroEntrega.Dpi = 254F;
            this.lblBairroEntrega.Name = "lblBairroEntrega";
            this.lblBairroEntrega.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Entrega.xBairro")});
            // 
            // lblComplementoEntrega
            // 
            this.lblComplementoEntrega.Dpi = 254F;
            this.lblComplementoEntrega.Name = "lblComplementoEntrega";
            this.lblComplementoEntrega.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Entrega.xCpl")});
            // 
            // lblMunicipioEntrega
            // 
            this.lblMunicipioEntrega.Dpi = 254F;
            this.lblMunicipioEntrega.Name = "lblMunicipioEntrega";
            this.lblMunicipioEntrega.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Entrega.xMun")});
            // 
            // Cobrança
            // 
            this.Cobrança.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.danfeDuplicatas});
            this.Cobrança.Dpi = 254F;
            this.Cobrança.Name = "Cobrança";
            // 
            // danfeDuplicatas
            // 
            this.danfeDuplicatas.Dpi = 254F;
            this.danfeDuplicatas.Name = "danfeDuplicatas";
            this.danfeDuplicatas.ReportSource = new DevExpress.XtraReports.UI.XtraReport();
            // 
            // DetailTotal
            // 
            this.DetailTotal.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel103,
            this.xrLabel104,
            this.xrLabel128,
            this.xrLabel151,
            this.xrLabel152,
            this.xrLabel153,
            this.xrLabel154,
            this.xrLabel155,
            this.xrLabel156,
            this.xrLabel157,
            this.xrLabel158});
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
            // xrLabel128
            // 
            this.xrLabel128.Dpi = 254F;
            this.xrLabel128.Name = "xrLabel128";
            // 
            // xrLabel151
            // 
            this.xrLabel151.Dpi = 254F;
            this.xrLabel151.Name = "xrLabel151";
            // 
            // xrLabel152
            // 
            this.xrLabel152.Dpi = 254F;
            this.xrLabel152.Name = "xrLabel152";
            // 
            // xrLabel153
            // 
            this.xrLabel153.Dpi = 254F;
            this.xrLabel153.Name = "xrLabel153";
            // 
            // xrLabel154
            // 
            this.xrLabel154.Dpi = 254F;
            this.xrLabel154.Name = "xrLabel154";
            // 
            // xrLabel155
            // 
            this.xrLabel155.Dpi = 254F;
            this.xrLabel155.Name = "xrLabel155";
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
            this.DetailReport.DataSource = this.bindingSource;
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
            this.Detail1});
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Name = "DetailReport1";
            this.DetailReport1.Level = 1;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.danfeProdutosEServicos,
            this.panelIssqn,
            this.lblMensagemSefaz});
            this.Detail1.Dpi = 254F;
            this.Detail1.Name = "Detail1";
            // 
            // danfeProdutosEServicos
            // 
            this.danfeProdutosEServicos.Dpi = 254F;
            this.danfeProdutosEServicos.Name = "danfeProdutosEServicos";
            // 
            // panelIssqn
            // 
            this.panelIssqn.Dpi = 254F;
            this.panelIssqn.Name = "panelIssqn";
            // 
            // lblMensagemSefaz
            // 
            this.lblMensagemSefaz.Dpi = 254F;
            this.lblMensagemSefaz.Name = "lblMensagemSefaz";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblMensagemRodape});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.NFeProc);
            // 
            // RelatorioDanfeRetrato
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.PageHeader,
            this.Detail,
            this.DetailReport,
            this.DetailReport1,
            this.ReportFooter});
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 40);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
