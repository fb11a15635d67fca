namespace MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe
{
    partial class RelatorioDanfeNfce79Mm80Mm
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
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DetalheDaVenda = new DevExpress.XtraReports.UI.DetailReportBand();
            this.bandaItens = new DevExpress.XtraReports.UI.DetailBand();
            this.bandCabecalho = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.nItens = new DevExpress.XtraReports.UI.CalculatedField();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.grupoPagamentos = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.lblValorPago = new DevExpress.XtraReports.UI.XRLabel();
            this.lblFormaPagamento = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValorTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.cpfCnpjEst = new DevExpress.XtraReports.UI.CalculatedField();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.cabecalhoItens = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.chave = new DevExpress.XtraReports.UI.CalculatedField();
            this.lblDescontoItem = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValorDesconto = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDesconto = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAcrescimoItem = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValorAcrescimo = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAcrescimo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport2 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail4 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            this.bandaValorLiquido = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValorLiquido = new DevExpress.XtraReports.UI.XRLabel();
            this.vLiquido = new DevExpress.XtraReports.UI.CalculatedField();
            this.enderecoConsumidor = new DevExpress.XtraReports.UI.CalculatedField();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.site = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport3 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.consumidorEQrcodeNormal = new DevExpress.XtraReports.UI.DetailBand();
            this.infCpl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRichText11 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTributos = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText9 = new DevExpress.XtraReports.UI.XRRichText();
            this.viaConsumidor = new DevExpress.XtraReports.UI.XRRichText();
            this.consumidor = new DevExpress.XtraReports.UI.XRLabel();
            this.qrCode = new DevExpress.XtraReports.UI.XRBarCode();
            this.protocoloAutorizacao = new DevExpress.XtraReports.UI.XRRichText();
            this.viaEstabelecimento = new DevExpress.XtraReports.UI.XRRichText();
            this.msgContingencia = new DevExpress.XtraReports.UI.XRLabel();
            this.msgHomologacao = new DevExpress.XtraReports.UI.XRLabel();
            this.endDest = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport4 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.consumidorEQrcodeResumido = new DevExpress.XtraReports.UI.DetailBand();
            this.infCplResumido = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRichText6 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRichText8 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText12 = new DevExpress.XtraReports.UI.XRRichText();
            this.viaConsumidorResumido = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.protocoloAutorizacaoResumido = new DevExpress.XtraReports.UI.XRRichText();
            this.viaEstabelecimentoResumido = new DevExpress.XtraReports.UI.XRRichText();
            this.msgContingenciaResumido = new DevExpress.XtraReports.UI.XRLabel();
            this.msgHomologacaoResumido = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.qrCodeResumido = new DevExpress.XtraReports.UI.XRBarCode();
            this.xrRichText7 = new DevExpress.XtraReports.UI.XRRichText();
            this.painelEmitente = new DevExpress.XtraReports.UI.XRPanel();
            this.xrRichText1 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText2 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText3 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText4 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText10 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrRichText5 = new DevExpress.XtraReports.UI.XRRichText();
            this.msgContingenciaCabecalho = new DevExpress.XtraReports.UI.XRLabel();
            this.logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrRichText13 = new DevExpress.XtraReports.UI.XRRichText();
            this.DetalheDaVendaResumido = new DevExpress.XtraReports.UI.DetailReportBand();
            this.bandaItensResumido = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            this.cabecalhoItensResumido = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            this.detailValorEntrega = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel41 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel40 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport5 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.valorTotal = new DevExpress.XtraReports.UI.CalculatedField();
            this.bandaEncerrante = new DevExpress.XtraReports.UI.SubBand();
            this.bandaEncerranteResumido = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            this.encerrante = new DevExpress.XtraReports.UI.CalculatedField();
            this.lblmensagemSefaz = new DevExpress.XtraReports.UI.XRLabel();
            this.lblmensagemSefazResumido = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel44 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMensagemRodapeResumido = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSenha = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSenhaResumido = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTributos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidorResumido)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacaoResumido)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimentoResumido)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).BeginInit();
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
            // bandCabecalho
            // 
            this.bandCabecalho.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.painelEmitente,
            this.logotipoEmitente,
            this.msgContingenciaCabecalho,
            this.xrRichText7,
            this.xrRichText13});
            this.bandCabecalho.Dpi = 254F;
            this.bandCabecalho.Name = "bandCabecalho";
            // 
            // painelEmitente
            // 
            this.painelEmitente.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrRichText1,
            this.xrRichText2,
            this.xrRichText3,
            this.xrRichText4,
            this.xrRichText10,
            this.xrRichText5});
            this.painelEmitente.Dpi = 254F;
            this.painelEmitente.Name = "painelEmitente";
            // 
            // xrRichText1
            // 
            this.xrRichText1.Dpi = 254F;
            this.xrRichText1.Name = "xrRichText1";
            // 
            // xrRichText2
            // 
            this.xrRichText2.Dpi = 254F;
            this.xrRichText2.Name = "xrRichText2";
            // 
            // xrRichText3
            // 
            this.xrRichText3.Dpi = 254F;
            this.xrRichText3.Name = "xrRichText3";
            // 
            // xrRichText4
            // 
            this.xrRichText4.Dpi = 254F;
            this.xrRichText4.Name = "xrRichText4";
            // 
            // xrRichText10
            // 
            this.xrRichText10.Dpi = 254F;
            this.xrRichText10.Name = "xrRichText10";
            // 
            // xrRichText5
            // 
            this.xrRichText5.Dpi = 254F;
            this.xrRichText5.Name = "xrRichText5";
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.Name = "logotipoEmitente";
            // 
            // msgContingenciaCabecalho
            // 
            this.msgContingenciaCabecalho.Dpi = 254F;
            this.msgContingenciaCabecalho.Name = "msgContingenciaCabecalho";
            // 
            // xrRichText7
            // 
            this.xrRichText7.Dpi = 254F;
            this.xrRichText7.Name = "xrRichText7";
            // 
            // xrRichText13
            // 
            this.xrRichText13.Dpi = 254F;
            this.xrRichText13.Name = "xrRichText13";
            // 
            // DetalheDaVenda
            // 
            this.DetalheDaVenda.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.bandaItens,
            this.cabecalhoItens});
            this.DetalheDaVenda.Dpi = 254F;
            this.DetalheDaVenda.Name = "DetalheDaVenda";
            this.DetalheDaVenda.DataMember = "NFe.InfNFe.Det";
            this.DetalheDaVenda.DataSource = this.bindingSource;
            this.DetalheDaVenda.Level = 0;
            // 
            // bandaItens
            // 
            this.bandaItens.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel15,
            this.xrLabel16,
            this.xrLabel17,
            this.xrLabel18,
            this.xrLabel19,
            this.xrLabel20,
            this.lblDescontoItem,
            this.lblAcrescimoItem,
            this.xrLabel30});
            this.bandaItens.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.bandaValorLiquido,
            this.bandaEncerrante});
            this.bandaItens.Dpi = 254F;
            this.bandaItens.Name = "bandaItens";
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
            // xrLabel17
            // 
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Name = "xrLabel17";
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
            // xrLabel20
            // 
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Name = "xrLabel20";
            // 
            // lblDescontoItem
            // 
            this.lblDescontoItem.Dpi = 254F;
            this.lblDescontoItem.Name = "lblDescontoItem";
            // 
            // lblAcrescimoItem
            // 
            this.lblAcrescimoItem.Dpi = 254F;
            this.lblAcrescimoItem.Name = "lblAcrescimoItem";
            // 
            // xrLabel30
            // 
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Name = "xrLabel30";
            // 
            // bandaValorLiquido
            // 
            this.bandaValorLiquido.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3,
            this.lblValorLiquido});
            this.bandaValorLiquido.Dpi = 254F;
            this.bandaValorLiquido.Name = "bandaValorLiquido";
            this.bandaValorLiquido.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.bandaValorLiquido_BeforePrint);
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Name = "xrLabel3";
            // 
            // lblValorLiquido
            // 
            this.lblValorLiquido.Dpi = 254F;
            this.lblValorLiquido.Name = "lblValorLiquido";
            // 
            // bandaEncerrante
            // 
            this.bandaEncerrante.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel42});
            this.bandaEncerrante.Dpi = 254F;
            this.bandaEncerrante.Name = "bandaEncerrante";
            this.bandaEncerrante.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.bandaEncerrante_BeforePrint);
            // 
            // xrLabel42
            // 
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Name = "xrLabel42";
            // 
            // cabecalhoItens
            // 
            this.cabecalhoItens.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel21,
            this.xrLabel22,
            this.xrLabel23,
            this.xrLabel24,
            this.xrLabel25,
            this.xrLabel26,
            this.xrLabel27});
            this.cabecalhoItens.Dpi = 254F;
            this.cabecalhoItens.Name = "cabecalhoItens";
            // 
            // xrLabel21
            // 
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Name = "xrLabel21";
            // 
            // xrLabel22
            // 
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Name = "xrLabel22";
            // 
            // xrLabel23
            // 
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Name = "xrLabel23";
            // 
            // xrLabel24
            // 
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Name = "xrLabel24";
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
            // DetalheDaVendaResumido
            // 
            this.DetalheDaVendaResumido.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.bandaItensResumido,
            this.cabecalhoItensResumido});
            this.DetalheDaVendaResumido.Dpi = 254F;
            this.DetalheDaVendaResumido.Name = "DetalheDaVendaResumido";
            this.DetalheDaVendaResumido.DataMember = "NFe.InfNFe.Det";
            this.DetalheDaVendaResumido.DataSource = this.bindingSource;
            this.DetalheDaVendaResumido.Level = 1;
            // 
            // bandaItensResumido
            // 
            this.bandaItensResumido.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel33,
            this.xrLabel35,
            this.xrLabel36,
            this.xrLabel37,
            this.xrLabel38,
            this.xrLabel39});
            this.bandaItensResumido.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.bandaEncerranteResumido});
            this.bandaItensResumido.Dpi = 254F;
            this.bandaItensResumido.Name = "bandaItensResumido";
            // 
            // xrLabel33
            // 
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Name = "xrLabel33";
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
            // xrLabel37
            // 
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Name = "xrLabel37";
            // 
            // xrLabel38
            // 
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Name = "xrLabel38";
            // 
            // xrLabel39
            // 
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Name = "xrLabel39";
            // 
            // bandaEncerranteResumido
            // 
            this.bandaEncerranteResumido.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel43});
            this.bandaEncerranteResumido.Dpi = 254F;
            this.bandaEncerranteResumido.Name = "bandaEncerranteResumido";
            this.bandaEncerranteResumido.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.bandaEncerrante_BeforePrint);
            // 
            // xrLabel43
            // 
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Name = "xrLabel43";
            // 
            // cabecalhoItensResumido
            // 
            this.cabecalhoItensResumido.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel9,
            this.xrLabel11,
            this.xrLabel31,
            this.xrLabel32,
            this.xrLabel34});
            this.cabecalhoItensResumido.Dpi = 254F;
            this.cabecalhoItensResumido.Name = "cabecalhoItensResumido";
            // 
            // xrLabel4
            // 
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Name = "xrLabel4";
            // 
            // xrLabel9
            // 
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Name = "xrLabel9";
            // 
            // xrLabel11
            // 
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Name = "xrLabel11";
            // 
            // xrLabel31
            // 
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Name = "xrLabel31";
            // 
            // xrLabel32
            // 
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Name = "xrLabel32";
            // 
            // xrLabel34
            // 
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Name = "xrLabel34";
            // 
            // DetailReport5
            // 
            this.DetailReport5.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.detailValorEntrega});
            this.DetailReport5.Dpi = 254F;
            this.DetailReport5.Name = "DetailReport5";
            this.DetailReport5.Level = 2;
            // 
            // detailValorEntrega
            // 
            this.detailValorEntrega.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel40,
            this.xrLabel41});
            this.detailValorEntrega.Dpi = 254F;
            this.detailValorEntrega.Name = "detailValorEntrega";
            // 
            // xrLabel40
            // 
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Name = "xrLabel40";
            // 
            // xrLabel41
            // 
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Name = "xrLabel41";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.grupoPagamentos});
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Name = "DetailReport1";
            this.DetailReport1.DataMember = "NFe.InfNFe.Pag";
            this.DetailReport1.DataSource = this.bindingSource;
            this.DetailReport1.Level = 3;
            // 
            // Detail2
            // 
            this.Detail2.Dpi = 254F;
            this.Detail2.Name = "Detail2";
            // 
            // grupoPagamentos
            // 
            this.grupoPagamentos.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1,
            this.xrLabel2,
            this.xrLabel5,
            this.xrLabel6,
            this.lblDesconto,
            this.lblValorDesconto,
            this.lblAcrescimo,
            this.lblValorAcrescimo,
            this.lblTotal,
            this.lblValorTotal,
            this.lblFormaPagamento,
            this.lblValorPago});
            this.grupoPagamentos.Dpi = 254F;
            this.grupoPagamentos.Name = "grupoPagamentos";
            // 
            // xrLabel1
            // 
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Name = "xrLabel1";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Name = "xrLabel2";
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Name = "xrLabel5";
            // 
            // xrLabel6
            // 
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Name = "xrLabel6";
            // 
            // lblDesconto
            // 
            this.lblDesconto.Dpi = 254F;
            this.lblDesconto.Name = "lblDesconto";
            // 
            // lblValorDesconto
            // 
            this.lblValorDesconto.Dpi = 254F;
            this.lblValorDesconto.Name = "lblValorDesconto";
            // 
            // lblAcrescimo
            // 
            this.lblAcrescimo.Dpi = 254F;
            this.lblAcrescimo.Name = "lblAcrescimo";
            // 
            // lblValorAcrescimo
            // 
            this.lblValorAcrescimo.Dpi = 254F;
            this.lblValorAcrescimo.Name = "lblValorAcrescimo";
            // 
            // lblTotal
            // 
            this.lblTotal.Dpi = 254F;
            this.lblTotal.Name = "lblTotal";
            // 
            // lblValorTotal
            // 
            this.lblValorTotal.Dpi = 254F;
            this.lblValorTotal.Name = "lblValorTotal";
            // 
            // lblFormaPagamento
            // 
            this.lblFormaPagamento.Dpi = 254F;
            this.lblFormaPagamento.Name = "lblFormaPagamento";
            // 
            // lblValorPago
            // 
            this.lblValorPago.Dpi = 254F;
            this.lblValorPago.Name = "lblValorPago";
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail4});
            this.DetailReport2.Dpi = 254F;
            this.DetailReport2.Name = "DetailReport2";
            this.DetailReport2.DataMember = "NFe.InfNFe.InfAdic.obsCont";
            this.DetailReport2.DataSource = this.bindingSource;
            this.DetailReport2.Level = 4;
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel28,
            this.xrLabel29});
            this.Detail4.Dpi = 254F;
            this.Detail4.Name = "Detail4";
            // 
            // xrLabel28
            // 
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Name = "xrLabel28";
            // 
            // xrLabel29
            // 
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Name = "xrLabel29";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail3});
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.Level = 5;
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10,
            this.site,
            this.xrLabel12});
            this.Detail3.Dpi = 254F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel10
            // 
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Name = "xrLabel10";
            // 
            // site
            // 
            this.site.Dpi = 254F;
            this.site.Name = "site";
            // 
            // xrLabel12
            // 
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Name = "xrLabel12";
            // 
            // DetailReport3
            // 
            this.DetailReport3.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.consumidorEQrcodeNormal});
            this.DetailReport3.Dpi = 254F;
            this.DetailReport3.Name = "DetailReport3";
            this.DetailReport3.Level = 6;
            // 
            // consumidorEQrcodeNormal
            // 
            this.consumidorEQrcodeNormal.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.msgHomologacao,
            this.msgContingencia,
            this.protocoloAutorizacao,
            this.viaConsumidor,
            this.viaEstabelecimento,
            this.consumidor,
            this.endDest,
            this.qrCode,
            this.xrLabel13,
            this.infCpl,
            this.lblTributos,
            this.xrRichText9,
            this.xrRichText11,
            this.lblSenha,
            this.lblmensagemSefaz,
            this.xrLabel44,
            this.lblMensagemRodape});
            this.consumidorEQrcodeNormal.Dpi = 254F;
            this.consumidorEQrcodeNormal.Name = "consumidorEQrcodeNormal";
            // 
            // msgHomologacao
            // 
            this.msgHomologacao.Dpi = 254F;
            this.msgHomologacao.Name = "msgHomologacao";
            // 
            // msgContingencia
            // 
            this.msgContingencia.Dpi = 254F;
            this.msgContingencia.Name = "msgContingencia";
            // 
            // protocoloAutorizacao
            // 
            this.protocoloAutorizacao.Dpi = 254F;
            this.protocoloAutorizacao.Name = "protocoloAutorizacao";
            // 
            // viaConsumidor
            // 
            this.viaConsumidor.Dpi = 254F;
            this.viaConsumidor.Name = "viaConsumidor";
            // 
            // viaEstabelecimento
            // 
            this.viaEstabelecimento.Dpi = 254F;
            this.viaEstabelecimento.Name = "viaEstabelecimento";
            // 
            // consumidor
            // 
            this.consumidor.Dpi = 254F;
            this.consumidor.Name = "consumidor";
            // 
            // endDest
            // 
            this.endDest.Dpi = 254F;
            this.endDest.Name = "endDest";
            // 
            // qrCode
            // 
            this.qrCode.Dpi = 254F;
            this.qrCode.Name = "qrCode";
            this.qrCode.ShowText = false;
            this.qrCode.Symbology = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            // 
            // xrLabel13
            // 
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Name = "xrLabel13";
            // 
            // infCpl
            // 
            this.infCpl.Dpi = 254F;
            this.infCpl.Name = "infCpl";
            // 
            // lblTributos
            // 
            this.lblTributos.Dpi = 254F;
            this.lblTributos.Name = "lblTributos";
            // 
            // xrRichText9
            // 
            this.xrRichText9.Dpi = 254F;
            this.xrRichText9.Name = "xrRichText9";
            // 
            // xrRichText11
            // 
            this.xrRichText11.Dpi = 254F;
            this.xrRichText11.Name = "xrRichText11";
            // 
            // lblSenha
            // 
            this.lblSenha.Dpi = 254F;
            this.lblSenha.Name = "lblSenha";
            // 
            // lblmensagemSefaz
            // 
            this.lblmensagemSefaz.Dpi = 254F;
            this.lblmensagemSefaz.Name = "lblmensagemSefaz";
            // 
            // xrLabel44
            // 
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Name = "xrLabel44";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            // 
            // DetailReport4
            // 
            this.DetailReport4.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.consumidorEQrcodeResumido});
            this.DetailReport4.Dpi = 254F;
            this.DetailReport4.Name = "DetailReport4";
            this.DetailReport4.Level = 7;
            // 
            // consumidorEQrcodeResumido
            // 
            this.consumidorEQrcodeResumido.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.msgHomologacaoResumido,
            this.msgContingenciaResumido,
            this.protocoloAutorizacaoResumido,
            this.viaConsumidorResumido,
            this.viaEstabelecimentoResumido,
            this.xrLabel8,
            this.xrLabel14,
            this.qrCodeResumido,
            this.xrLabel7,
            this.infCplResumido,
            this.xrRichText6,
            this.xrRichText8,
            this.xrRichText12,
            this.lblSenhaResumido,
            this.lblmensagemSefazResumido,
            this.xrLabel45,
            this.lblMensagemRodapeResumido});
            this.consumidorEQrcodeResumido.Dpi = 254F;
            this.consumidorEQrcodeResumido.Name = "consumidorEQrcodeResumido";
            // 
            // msgHomologacaoResumido
            // 
            this.msgHomologacaoResumido.Dpi = 254F;
            this.msgHomologacaoResumido.Name = "msgHomologacaoResumido";
            // 
            // msgContingenciaResumido
            // 
            this.msgContingenciaResumido.Dpi = 254F;
            this.msgContingenciaResumido.Name = "msgContingenciaResumido";
            // 
            // protocoloAutorizacaoResumido
            // 
            this.protocoloAutorizacaoResumido.Dpi = 254F;
            this.protocoloAutorizacaoResumido.Name = "protocoloAutorizacaoResumido";
            // 
            // viaConsumidorResumido
            // 
            this.viaConsumidorResumido.Dpi = 254F;
            this.viaConsumidorResumido.Name = "viaConsumidorResumido";
            // 
            // viaEstabelecimentoResumido
            // 
            this.viaEstabelecimentoResumido.Dpi = 254F;
            this.viaEstabelecimentoResumido.Name = "viaEstabelecimentoResumido";
            // 
            // xrLabel8
            // 
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Name = "xrLabel8";
            // 
            // xrLabel14
            // 
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Name = "xrLabel14";
            // 
            // qrCodeResumido
            // 
            this.qrCodeResumido.Dpi = 254F;
            this.qrCodeResumido.Name = "qrCodeResumido";
            this.qrCodeResumido.ShowText = false;
            this.qrCodeResumido.Symbology = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            // 
            // xrLabel7
            // 
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Name = "xrLabel7";
            // 
            // infCplResumido
            // 
            this.infCplResumido.Dpi = 254F;
            this.infCplResumido.Name = "infCplResumido";
            // 
            // xrRichText6
            // 
            this.xrRichText6.Dpi = 254F;
            this.xrRichText6.Name = "xrRichText6";
            // 
            // xrRichText8
            // 
            this.xrRichText8.Dpi = 254F;
            this.xrRichText8.Name = "xrRichText8";
            // 
            // xrRichText12
            // 
            this.xrRichText12.Dpi = 254F;
            this.xrRichText12.Name = "xrRichText12";
            // 
            // lblSenhaResumido
            // 
            this.lblSenhaResumido.Dpi = 254F;
            this.lblSenhaResumido.Name = "lblSenhaResumido";
            // 
            // lblmensagemSefazResumido
            // 
            this.lblmensagemSefazResumido.Dpi = 254F;
            this.lblmensagemSefazResumido.Name = "lblmensagemSefazResumido";
            // 
            // xrLabel45
            // 
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Name = "xrLabel45";
            // 
            // lblMensagemRodapeResumido
            // 
            this.lblMensagemRodapeResumido.Dpi = 254F;
            this.lblMensagemRodapeResumido.Name = "lblMensagemRodapeResumido";
            // 
            // nItens
            // 
            this.nItens.Name = "nItens";
            this.nItens.Expression = "[NFe.InfNFe.Det].Count()";
            // 
            // cpfCnpjEst
            // 
            this.cpfCnpjEst.Name = "cpfCnpjEst";
            // 
            // chave
            // 
            this.chave.Name = "chave";
            // 
            // vLiquido
            // 
            this.vLiquido.Name = "vLiquido";
            this.vLiquido.DataMember = "NFe.InfNFe.Det";
            this.vLiquido.Expression = "[Prod.vProd] - [Prod.vDesc] + [Prod.vOutro]";
            // 
            // enderecoConsumidor
            // 
            this.enderecoConsumidor.Name = "enderecoConsumidor";
            // 
            // valorTotal
            // 
            this.valorTotal.Name = "valorTotal";
            this.valorTotal.Expression = "[NFe.InfNFe.Total.ICMSTot.vNF] + [NFe.InfNFe.Total.ICMSTot.vFrete]";
            // 
            // encerrante
            // 
            this.encerrante.Name = "encerrante";
            this.encerrante.DataMember = "NFe.InfNFe.Det";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.NFeProc);
            // 
            // RelatorioDanfeNfce79Mm80Mm
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.bandCabecalho,
            this.DetalheDaVenda,
            this.DetalheDaVendaResumido,
            this.DetailReport5,
            this.DetailReport1,
            this.DetailReport2,
            this.DetailReport,
            this.DetailReport3,
            this.DetailReport4});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.nItens,
            this.cpfCnpjEst,
            this.chave,
            this.vLiquido,
            this.enderecoConsumidor,
            this.valorTotal,
            this.encerrante});
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2969;
            this.PageWidth = 800;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTributos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidorResumido)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacaoResumido)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimentoResumido)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
