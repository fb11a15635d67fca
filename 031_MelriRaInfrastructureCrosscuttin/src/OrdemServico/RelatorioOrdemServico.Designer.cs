namespace MelriRa.Infrastructure.Crosscutting.Report.OrdemServico
{
    partial class RelatorioOrdemServico
    {
        #region Designer generated code

        /// <summary>
        /// Creates the bands and controls that the code-behind uses and puts each in its band.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.dadosEmitente = new DevExpress.XtraReports.UI.XRRichText();
            this.logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabel76 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel119 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel120 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel94 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel93 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel63 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel64 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel57 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel56 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel41 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel59 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel58 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel60 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel91 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel83 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel81 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDescricao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel92 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel84 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel82 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel75 = new DevExpress.XtraReports.UI.XRLabel();
            this.descricao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            this.objetos = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel90 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel87 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel86 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel110 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.DefeitoDiagnosticoBand = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel108 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel109 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel107 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel106 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel40 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel62 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel61 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel67 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel65 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel66 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel44 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel100 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel101 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel102 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel117 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel118 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel135 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel136 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport2 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel74 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel73 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel72 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel69 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel68 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel96 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel95 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel89 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel70 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.GroupFooter3 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            this.animais = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail5 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel54 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel55 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel71 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel77 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader4 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.Name = "Detail";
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
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel9,
            this.xrLabel8,
            this.xrLabel11,
            this.xrLabel12,
            this.xrLabel13,
            this.xrLabel17,
            this.dadosEmitente,
            this.logotipoEmitente,
            this.xrLabel76,
            this.xrLabel31,
            this.xrLabel2,
            this.xrLabel3,
            this.xrLabel4,
            this.xrLabel5,
            this.xrLabel20,
            this.xrLabel21,
            this.xrLabel119,
            this.xrLabel120,
            this.xrLabel15,
            this.xrLabel16,
            this.xrLabel18,
            this.xrLabel19,
            this.xrLabel94,
            this.xrLabel93,
            this.xrLabel63,
            this.xrLabel64,
            this.xrLabel10,
            this.xrLabel14,
            this.xrLabel22,
            this.xrLabel29,
            this.xrLabel57,
            this.xrLabel56,
            this.xrLabel49,
            this.xrLabel46,
            this.xrLabel41,
            this.xrLabel37,
            this.xrLabel59,
            this.xrLabel58,
            this.xrLabel60,
            this.xrLabel1,
            this.xrLabel91,
            this.xrLabel83,
            this.xrLabel81,
            this.xrLabel23,
            this.lblDescricao,
            this.xrLabel25,
            this.xrLabel26,
            this.xrLabel27,
            this.xrLabel28,
            this.xrLabel30});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel9
            // 
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Name = "xrLabel9";
            // 
            // xrLabel8
            // 
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Name = "xrLabel8";
            // 
            // xrLabel11
            // 
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Name = "xrLabel11";
            // 
            // xrLabel12
            // 
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Name = "xrLabel12";
            // 
            // xrLabel13
            // 
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Name = "xrLabel13";
            // 
            // xrLabel17
            // 
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Name = "xrLabel17";
            // 
            // dadosEmitente
            // 
            this.dadosEmitente.Dpi = 254F;
            this.dadosEmitente.Name = "dadosEmitente";
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.Name = "logotipoEmitente";
            // 
            // xrLabel76
            // 
            this.xrLabel76.Dpi = 254F;
            this.xrLabel76.Name = "xrLabel76";
            // 
            // xrLabel31
            // 
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Name = "xrLabel31";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Name = "xrLabel2";
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Name = "xrLabel3";
            // 
            // xrLabel4
            // 
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Name = "xrLabel4";
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Name = "xrLabel5";
            // 
            // xrLabel20
            // 
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Name = "xrLabel20";
            // 
            // xrLabel21
            // 
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Name = "xrLabel21";
            // 
            // xrLabel119
            // 
            this.xrLabel119.Dpi = 254F;
            this.xrLabel119.Name = "xrLabel119";
            // 
            // xrLabel120
            // 
            this.xrLabel120.Dpi = 254F;
            this.xrLabel120.Name = "xrLabel120";
            // 
            // xrLabel15
            // 
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Name = "xrLabel15";
            // 
            // xrLabel16
            // 
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Name = "xrLabel16";
            // 
            // xrLabel18
            // 
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Name = "xrLabel18";
            // 
            // xrLabel19
            // 
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Name = "xrLabel19";
            // 
            // xrLabel94
            // 
            this.xrLabel94.Dpi = 254F;
            this.xrLabel94.Name = "xrLabel94";
            // 
            // xrLabel93
            // 
            this.xrLabel93.Dpi = 254F;
            this.xrLabel93.Name = "xrLabel93";
            // 
            // xrLabel63
            // 
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.Name = "xrLabel63";
            // 
            // xrLabel64
            // 
            this.xrLabel64.Dpi = 254F;
            this.xrLabel64.Name = "xrLabel64";
            // 
            // xrLabel10
            // 
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Name = "xrLabel10";
            // 
            // xrLabel14
            // 
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Name = "xrLabel14";
            // 
            // xrLabel22
            // 
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Name = "xrLabel22";
            // 
            // xrLabel29
            // 
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Name = "xrLabel29";
            // 
            // xrLabel57
            // 
            this.xrLabel57.Dpi = 254F;
            this.xrLabel57.Name = "xrLabel57";
            // 
            // xrLabel56
            // 
            this.xrLabel56.Dpi = 254F;
            this.xrLabel56.Name = "xrLabel56";
            // 
            // xrLabel49
            // 
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.Name = "xrLabel49";
            // 
            // xrLabel46
            // 
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Name = "xrLabel46";
            // 
            // xrLabel41
            // 
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Name = "xrLabel41";
            // 
            // xrLabel37
            // 
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Name = "xrLabel37";
            // 
            // xrLabel59
            // 
            this.xrLabel59.Dpi = 254F;
            this.xrLabel59.Name = "xrLabel59";
            // 
            // xrLabel58
            // 
            this.xrLabel58.Dpi = 254F;
            this.xrLabel58.Name = "xrLabel58";
            // 
            // xrLabel60
            // 
            this.xrLabel60.Dpi = 254F;
            this.xrLabel60.Name = "xrLabel60";
            // 
            // xrLabel1
            // 
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Name = "xrLabel1";
            // 
            // xrLabel91
            // 
            this.xrLabel91.Dpi = 254F;
            this.xrLabel91.Name = "xrLabel91";
            // 
            // xrLabel83
            // 
            this.xrLabel83.Dpi = 254F;
            this.xrLabel83.Name = "xrLabel83";
            // 
            // xrLabel81
            // 
            this.xrLabel81.Dpi = 254F;
            this.xrLabel81.Name = "xrLabel81";
            // 
            // xrLabel23
            // 
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Name = "xrLabel23";
            // 
            // lblDescricao
            // 
            this.lblDescricao.Dpi = 254F;
            this.lblDescricao.Name = "lblDescricao";
            // 
            // xrLabel25
            // 
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Name = "xrLabel25";
            // 
            // xrLabel26
            // 
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Name = "xrLabel26";
            // 
            // xrLabel27
            // 
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Name = "xrLabel27";
            // 
            // xrLabel28
            // 
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Name = "xrLabel28";
            // 
            // xrLabel30
            // 
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Name = "xrLabel30";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1});
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.DataMember = "Itens";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Level = 0;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel92,
            this.xrLabel84,
            this.xrLabel82,
            this.xrLabel75,
            this.descricao,
            this.xrLabel33,
            this.xrLabel34,
            this.xrLabel35,
            this.xrLabel36,
            this.xrLabel38,
            this.xrLabel24,
            this.xrLabel39});
            this.Detail1.Dpi = 254F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel92
            // 
            this.xrLabel92.Dpi = 254F;
            this.xrLabel92.Name = "xrLabel92";
            // 
            // xrLabel84
            // 
            this.xrLabel84.Dpi = 254F;
            this.xrLabel84.Name = "xrLabel84";
            // 
            // xrLabel82
            // 
            this.xrLabel82.Dpi = 254F;
            this.xrLabel82.Name = "xrLabel82";
            // 
            // xrLabel75
            // 
            this.xrLabel75.Dpi = 254F;
            this.xrLabel75.Name = "xrLabel75";
            // 
            // descricao
            // 
            this.descricao.Dpi = 254F;
            this.descricao.Name = "descricao";
            // 
            // xrLabel33
            // 
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Name = "xrLabel33";
            // 
            // xrLabel34
            // 
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Name = "xrLabel34";
            // 
            // xrLabel35
            // 
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.Name = "xrLabel35";
            // 
            // xrLabel36
            // 
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.Name = "xrLabel36";
            // 
            // xrLabel38
            // 
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Name = "xrLabel38";
            // 
            // xrLabel24
            // 
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Name = "xrLabel24";
            // 
            // xrLabel39
            // 
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Name = "xrLabel39";
            // 
            // objetos
            // 
            this.objetos.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.GroupHeader1});
            this.objetos.Dpi = 254F;
            this.objetos.Name = "objetos";
            this.objetos.DataMember = "Objetos";
            this.objetos.DataSource = this.bindingSource1;
            this.objetos.Level = 1;
            // 
            // Detail2
            // 
            this.Detail2.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.DefeitoDiagnosticoBand});
            this.Detail2.Dpi = 254F;
            this.Detail2.Name = "Detail2";
            // 
            // DefeitoDiagnosticoBand
            // 
            this.DefeitoDiagnosticoBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel108,
            this.xrLabel109,
            this.xrLabel107,
            this.xrLabel106,
            this.xrLabel40,
            this.xrLabel62,
            this.xrLabel61,
            this.xrLabel42,
            this.xrLabel67,
            this.xrLabel43,
            this.xrLabel65,
            this.xrLabel66,
            this.xrLabel44,
            this.xrLabel100,
            this.xrLabel101,
            this.xrLabel45,
            this.xrLabel47,
            this.xrLabel102,
            this.xrLabel117,
            this.xrLabel118,
            this.xrLabel135,
            this.xrLabel136});
            this.DefeitoDiagnosticoBand.Dpi = 254F;
            this.DefeitoDiagnosticoBand.Name = "DefeitoDiagnosticoBand";
            // 
            // xrLabel108
            // 
            this.xrLabel108.Dpi = 254F;
            this.xrLabel108.Name = "xrLabel108";
            // 
            // xrLabel109
            // 
            this.xrLabel109.Dpi = 254F;
            this.xrLabel109.Name = "xrLabel109";
            // 
            // xrLabel107
            // 
            this.xrLabel107.Dpi = 254F;
            this.xrLabel107.Name = "xrLabel107";
            // 
            // xrLabel106
            // 
            this.xrLabel106.Dpi = 254F;
            this.xrLabel106.Name = "xrLabel106";
            // 
            // xrLabel40
            // 
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Name = "xrLabel40";
            // 
            // xrLabel62
            // 
            this.xrLabel62.Dpi = 254F;
            this.xrLabel62.Name = "xrLabel62";
            // 
            // xrLabel61
            // 
            this.xrLabel61.Dpi = 254F;
            this.xrLabel61.Name = "xrLabel61";
            // 
            // xrLabel42
            // 
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Name = "xrLabel42";
            // 
            // xrLabel67
            // 
            this.xrLabel67.Dpi = 254F;
            this.xrLabel67.Name = "xrLabel67";
            // 
            // xrLabel43
            // 
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Name = "xrLabel43";
            // 
            // xrLabel65
            // 
            this.xrLabel65.Dpi = 254F;
            this.xrLabel65.Name = "xrLabel65";
            // 
            // xrLabel66
            // 
            this.xrLabel66.Dpi = 254F;
            this.xrLabel66.Name = "xrLabel66";
            // 
            // xrLabel44
            // 
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Name = "xrLabel44";
            // 
            // xrLabel100
            // 
            this.xrLabel100.Dpi = 254F;
            this.xrLabel100.Name = "xrLabel100";
            // 
            // xrLabel101
            // 
            this.xrLabel101.Dpi = 254F;
            this.xrLabel101.Name = "xrLabel101";
            // 
            // xrLabel45
            // 
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Name = "xrLabel45";
            // 
            // xrLabel47
            // 
            this.xrLabel47.Dpi = 254F;
            this.xrLabel47.Name = "xrLabel47";
            // 
            // xrLabel102
            // 
            this.xrLabel102.Dpi = 254F;
            this.xrLabel102.Name = "xrLabel102";
            // 
            // xrLabel117
            // 
            this.xrLabel117.Dpi = 254F;
            this.xrLabel117.Name = "xrLabel117";
            // 
            // xrLabel118
            // 
            this.xrLabel118.Dpi = 254F;
            this.xrLabel118.Name = "xrLabel118";
            // 
            // xrLabel135
            // 
            this.xrLabel135.Dpi = 254F;
            this.xrLabel135.Name = "xrLabel135";
            // 
            // xrLabel136
            // 
            this.xrLabel136.Dpi = 254F;
            this.xrLabel136.Name = "xrLabel136";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel32,
            this.xrLabel90,
            this.xrLabel87,
            this.xrLabel86,
            this.xrLabel110,
            this.xrLabel6,
            this.xrLabel7});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel32
            // 
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Name = "xrLabel32";
            // 
            // xrLabel90
            // 
            this.xrLabel90.Dpi = 254F;
            this.xrLabel90.Name = "xrLabel90";
            // 
            // xrLabel87
            // 
            this.xrLabel87.Dpi = 254F;
            this.xrLabel87.Name = "xrLabel87";
            // 
            // xrLabel86
            // 
            this.xrLabel86.Dpi = 254F;
            this.xrLabel86.Name = "xrLabel86";
            // 
            // xrLabel110
            // 
            this.xrLabel110.Dpi = 254F;
            this.xrLabel110.Name = "xrLabel110";
            // 
            // xrLabel6
            // 
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Name = "xrLabel6";
            // 
            // xrLabel7
            // 
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Name = "xrLabel7";
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail3,
            this.GroupHeader2});
            this.DetailReport2.Dpi = 254F;
            this.DetailReport2.Name = "DetailReport2";
            this.DetailReport2.DataSource = this.bindingSource1;
            this.DetailReport2.Level = 2;
            // 
            // Detail3
            // 
            this.Detail3.Dpi = 254F;
            this.Detail3.Name = "Detail3";
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel74,
            this.xrLabel73,
            this.xrLabel72,
            this.xrLabel69,
            this.xrLabel68,
            this.xrLabel96,
            this.xrLabel95,
            this.xrLabel89,
            this.xrLabel70});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel74
            // 
            this.xrLabel74.Dpi = 254F;
            this.xrLabel74.Name = "xrLabel74";
            // 
            // xrLabel73
            // 
            this.xrLabel73.Dpi = 254F;
            this.xrLabel73.Name = "xrLabel73";
            // 
            // xrLabel72
            // 
            this.xrLabel72.Dpi = 254F;
            this.xrLabel72.Name = "xrLabel72";
            // 
            // xrLabel69
            // 
            this.xrLabel69.Dpi = 254F;
            this.xrLabel69.Name = "xrLabel69";
            // 
            // xrLabel68
            // 
            this.xrLabel68.Dpi = 254F;
            this.xrLabel68.Name = "xrLabel68";
            // 
            // xrLabel96
            // 
            this.xrLabel96.Dpi = 254F;
            this.xrLabel96.Name = "xrLabel96";
            // 
            // xrLabel95
            // 
            this.xrLabel95.Dpi = 254F;
            this.xrLabel95.Name = "xrLabel95";
            // 
            // xrLabel89
            // 
            this.xrLabel89.Dpi = 254F;
            this.xrLabel89.Name = "xrLabel89";
            // 
            // xrLabel70
            // 
            this.xrLabel70.Dpi = 254F;
            this.xrLabel70.Name = "xrLabel70";
            // 
            // animais
            // 
            this.animais.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail5,
            this.GroupHeader4});
            this.animais.Dpi = 254F;
            this.animais.Name = "animais";
            this.animais.DataMember = "Animais";
            this.animais.DataSource = this.bindingSource1;
            this.animais.Level = 3;
            // 
            // Detail5
            // 
            this.Detail5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel54,
            this.xrLabel55,
            this.xrLabel71,
            this.xrLabel77});
            this.Detail5.Dpi = 254F;
            this.Detail5.Name = "Detail5";
            // 
            // xrLabel54
            // 
            this.xrLabel54.Dpi = 254F;
            this.xrLabel54.Name = "xrLabel54";
            // 
            // xrLabel55
            // 
            this.xrLabel55.Dpi = 254F;
            this.xrLabel55.Name = "xrLabel55";
            // 
            // xrLabel71
            // 
            this.xrLabel71.Dpi = 254F;
            this.xrLabel71.Name = "xrLabel71";
            // 
            // xrLabel77
            // 
            this.xrLabel77.Dpi = 254F;
            this.xrLabel77.Name = "xrLabel77";
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel48});
            this.GroupHeader4.Dpi = 254F;
            this.GroupHeader4.Name = "GroupHeader4";
            // 
            // xrLabel48
            // 
            this.xrLabel48.Dpi = 254F;
            this.xrLabel48.Name = "xrLabel48";
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.Name = "GroupFooter2";
            // 
            // GroupFooter3
            // 
            this.GroupFooter3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblMensagemRodape});
            this.GroupFooter3.Dpi = 254F;
            this.GroupFooter3.Name = "GroupFooter3";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes.MovimentacaoReport);
            // 
            // RelatorioOrdemServico
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.DetailReport,
            this.objetos,
            this.DetailReport2,
            this.animais,
            this.GroupFooter2,
            this.GroupFooter3});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
