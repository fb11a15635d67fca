/*
 * Lays out one row per element of NFe.InfNFe.Det, with a multiline description label bound to the
 * calculated field descricaoItem and a separate quantity label. The Com methods only store
 * settings and return the same instance, and nothing reads them until DefinirDescricaoItem runs.
 * That method rebuilds the field's expression and the quantity binding from the settings it finds
 * at that moment. So the settings must be set before DefinirDescricaoItem, and any later change
 * needs another call to take effect.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato
{
    /// <summary>
    /// The products and services of the portrait DANFE, one row per item of the invoice. The
    /// settings come first; DefinirDescricaoItem then writes what each row's description holds,
    /// and the report that holds this part gives it the invoice as its data source.
    /// </summary>
    public class RelatorioParcialDanfeRetratoDadosProdutoEServico : XtraReport
    {
        private System.ComponentModel.IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel lblDescricao;
        private XRLabel lblQuantidade;
        /// <summary>
        /// Its Expression starts as [Prod.xProd] from InitializeComponent, so a report built
        /// without DefinirDescricaoItem prints only the product name.
        /// </summary>
        private CalculatedField descricaoItem;

        public RelatorioParcialDanfeRetratoDadosProdutoEServico()
        {
            InitializeComponent();
        }

        public bool ImprimirItemResumidoDanfeNfe { get; protected set; }

        /// <summary>
        /// Defaults to 0, which DefinirDescricaoItem turns into {0:n0}, printing whole numbers.
        /// </summary>
        public int CasasDecimaisQuantidade { get; protected set; }

        public bool ImprimirCodigoBarrasItemDanfeNfe { get; protected set; }

        public bool ImprimirFcpItemDanfeNfe { get; protected set; }

        public bool ImprimirStItemDanfeNfe { get; protected set; }

        public bool ImprimirUnidadeQuantidadeTributariaItemDanfeNfe { get; protected set; }

        public bool ImprimirNumeroEItemPedidoCompraItemDanfeNfe { get; protected set; }

        public RelatorioParcialDanfeRetratoDadosProdutoEServico ComImprimirItemResumidoDanfeNfe(bool imprimirItemResumido)
        {
            ImprimirItemResumidoDanfeNfe = imprimirItemResumido;
            return this;
        }

        public RelatorioParcialDanfeRetratoDadosProdutoEServico ComCasasDecimaisQuantidade(int casasDecimaisQuantidade)
        {
            CasasDecimaisQuantidade = casasDecimaisQuantidade;
            return this;
        }

        public RelatorioParcialDanfeRetratoDadosProdutoEServico ComImprimirCodigoBarrasItemDanfeNfe(bool imprimirCodigoBarras)
        {
            ImprimirCodigoBarrasItemDanfeNfe = imprimirCodigoBarras;
            return this;
        }

        public RelatorioParcialDanfeRetratoDadosProdutoEServico ComImprimirFcpItemDanfeNfe(bool imprimirFcp)
        {
            ImprimirFcpItemDanfeNfe = imprimirFcp;
            return this;
        }

        public RelatorioParcialDanfeRetratoDadosProdutoEServico ComImprimirStItemDanfeNfe(bool imprimirSt)
        {
            ImprimirStItemDanfeNfe = imprimirSt;
            return this;
        }

        public RelatorioParcialDanfeRetratoDadosProdutoEServico ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(bool imprimirUnidadeQuantidadeTributaria)
        {
            ImprimirUnidadeQuantidadeTributariaItemDanfeNfe = imprimirUnidadeQuantidadeTributaria;
            return this;
        }

        public RelatorioParcialDanfeRetratoDadosProdutoEServico ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(bool imprimirNumeroEItemPedidoCompra)
        {
            ImprimirNumeroEItemPedidoCompraItemDanfeNfe = imprimirNumeroEItemPedidoCompra;
            return this;
        }

        /// <summary>
        /// The item's description is the product name, followed by the item's additional
        /// information unless items print summarized, and by the bar code, the taxable unit and
        /// quantity and the purchase order and its item when those are asked for. The quantity
        /// prints with CasasDecimaisQuantidade decimals.
        /// </summary>
        public RelatorioParcialDanfeRetratoDadosProdutoEServico DefinirDescricaoItem()
        {
            // The product name always comes first. Each later part starts with its own space or
            // label, or is empty, so the parts need no separator between them.
            var partes = new List<string> { "[Prod.xProd]" };

            if (!ImprimirItemResumidoDanfeNfe)
                partes.Add("Iif(IsNullOrEmpty([infAdProd]), '', ' ' + [infAdProd])");

            if (ImprimirCodigoBarrasItemDanfeNfe)
                partes.Add("Iif(IsNullOrEmpty([Prod.cEAN]), '', ' EAN: ' + [Prod.cEAN])");

            if (ImprimirUnidadeQuantidadeTributariaItemDanfeNfe)
                partes.Add("' ' + [Prod.uTrib] + ': ' + ToStr([Prod.qTrib])");

            if (ImprimirNumeroEItemPedidoCompraItemDanfeNfe)
                partes.Add("Iif(IsNullOrEmpty([Prod.xPed]), '', ' Pedido: ' + [Prod.xPed] + ' Item: ' + [Prod.nItemPed])");

            // Joining with ' + ' makes a single concatenating expression; with summarized off and
            // only the bar code on, it reads [Prod.xProd] + Iif(...infAdProd...) +
            // Iif(...cEAN...).
            descricaoItem.Expression = string.Join(" + ", partes);
            // Clearing first keeps repeated calls from stacking a second Text binding on the
            // label.
            lblQuantidade.DataBindings.Clear();
            // The format is built from CasasDecimaisQuantidade: 3 gives {0:n3}, so a qCom of
            // 1234.5 prints with group separators and three decimals, as 1,234.500 under an
            // English culture.
            lblQuantidade.DataBindings.Add(new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.qCom", "{0:n" + CasasDecimaisQuantidade + "}"));
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on the disposing path, not from a finalizer.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the bands and controls and binds lblDescricao to descricaoItem within
        /// NFe.InfNFe.Det. Dpi 254 with ReportUnit TenthsOfAMillimeter means every size is given in
        /// tenths of a millimetre.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.lblDescricao = new DevExpress.XtraReports.UI.XRLabel();
            this.lblQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.descricaoItem = new DevExpress.XtraReports.UI.CalculatedField();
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
            this.Detail.Dpi = 254F;
            this.Detail.Name = "Detail";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1});
            this.DetailReport.DataMember = "NFe.InfNFe.Det";
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblDescricao,
            this.lblQuantidade});
            this.Detail1.Dpi = 254F;
            this.Detail1.Name = "Detail1";
            // 
            // lblDescricao
            // 
            this.lblDescricao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NFe.InfNFe.Det.descricaoItem")});
            this.lblDescricao.Dpi = 254F;
            this.lblDescricao.Multiline = true;
            this.lblDescricao.Name = "lblDescricao";
            // 
            // lblQuantidade
            // 
            this.lblQuantidade.Dpi = 254F;
            this.lblQuantidade.Name = "lblQuantidade";
            // 
            // descricaoItem
            // 
            this.descricaoItem.DataMember = "NFe.InfNFe.Det";
            this.descricaoItem.Expression = "[Prod.xProd]";
            this.descricaoItem.Name = "descricaoItem";
            // 
            // RelatorioParcialDanfeRetratoDadosProdutoEServico
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail,
            this.DetailReport});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.descricaoItem});
            this.Dpi = 254F;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
