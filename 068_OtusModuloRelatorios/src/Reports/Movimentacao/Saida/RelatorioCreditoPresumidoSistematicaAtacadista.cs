/*
 * Defines a landscape report of the wholesale presumed credit, built for the date range the user
 * picks. The constructor registers two date parameters, and both the subtitle and ObterRelatorio
 * read them. ObterRelatorio fetches the records through the module service and binds them as the
 * data source. It also binds the first record's ApuracaoSaida to the footer subreport. The layout
 * groups rows by CnpjEmpresa and Empresa, prints one detail line per record and totals each group
 * in its footer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    /// <summary>
    /// Relatório de crédito presumido da sistemática atacadista por período.
    /// </summary>
    public class RelatorioCreditoPresumidoSistematicaAtacadista : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        public RelatorioCreditoPresumidoSistematicaAtacadista()
        {
            InitializeComponent();
            // The order of adding sets the parameter order: the initial date comes first and the
            // final date second.
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial", });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final", });
            Parametros.Add(_dataFinal);
        }

        #region Implementation of IRelatorioParametros

        /// <summary>
        /// The property initializer runs before the constructor body, so the list already exists
        /// when the parameters are added to it.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        #endregion

        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private bool _favorito;

        /// <summary>
        /// Titulo do relatótio.
        /// </summary>
        public string TituloRelatorio => "Crédito presumido sintético - Sistemática atacadista";

        /// <summary>
        /// SubTitulo do Relatório exibido na opção de imprimir no módulo.
        /// </summary>
        public string SubTituloRelatorio => $"Total de movimentado no crédito presumido (Sistemática atacadista). De {_dataInicial.DataHora :dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}.";

        /// <summary>
        /// Sinaliza se o relátorio deve ser impresso no formato retrato ou paisagem.
        /// </summary>
        public bool Retrato => false;


        public string DescricaoDetalhada => "Crédito presumido sintético - Sistemática atacadista por período";


        /// <summary>
        /// Marca um relatório como favorito. 
        /// </summary>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // The event is published on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Only the date part of the initial date is sent. The final date is passed through
            // HelperDate.ToFinalDia before the call.
            var result = await DadosSistema.GetService()
                .Canal<IMovimentacaoRelatorioModuleService, Task<System.Collections.Generic.IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ApuracaoSistematicaAtacadistaDto>>>(x=> x.ObterApuracoesSistematicaAtacadista(_dataInicial.DataHora.Date, HelperDate.ToFinalDia(_dataFinal.DataHora)));

            // The result is materialized once, so Any and FirstOrDefault below do not enumerate
            // the service result again.
            var retorno = result.ToList();

            // When the result is empty, the subreport keeps the ReportSource it already had. Only
            // the first record's ApuracaoSaida is bound to it.
            if ( retorno.Any())
            {
                teste.ReportSource = new RelatorioCreditoPresumidoSistematicaAtacadistaSubReport(retorno.FirstOrDefault().ApuracaoSaida) { DataSource = retorno.FirstOrDefault().ApuracaoSaida };
            }


            // This replaces the designer's typed bindingSource1 with the fetched list at run time.
            DataSource = retorno.ToList();
            return this;

        }

        /// <summary>
        /// Disposing the container also disposes bindingSource1, which was created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel txtSubgrupo;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private GroupFooterBand GroupFooter1;
        private XRLabel txtPesoLiquido;
        private XRLabel txtPesoBruto;
        private XRLabel lblPesoBruto;
        private XRLabel lblPesoLiquido;
        private XRLine xrLine2;
        private XRLabel xrLabel21;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel7;
        private XRLabel xrLabel19;
        private XRLabel xrLabel17;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private XRLabel xrLabel18;
        /// <summary>
        /// Subreport placed in the group footer; ObterRelatorio assigns its ReportSource.
        /// </summary>
        private XRSubreport teste;
        private XRLabel xrLabel23;
        private PageFooterBand PageFooter;

        /// <summary>
        /// Sizes are in tenths of a millimetre at 254 DPI on a 2770 by 2100 custom page. The footer
        /// totals use group-running summaries, so each total resets for every CnpjEmpresa and
        /// Empresa group.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RelatorioCreditoPresumidoSistematicaAtacadista));
            Detail = new DetailBand();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            txtPesoLiquido = new XRLabel();
            txtPesoBruto = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            txtSubgrupo = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            lblPesoBruto = new XRLabel();
            lblPesoLiquido = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            teste = new XRSubreport();
            xrLabel22 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLine2 = new XRLine();
            bindingSource1 = new BindingSource(components);
            xrLabel23 = new XRLabel();
            PageFooter = new PageFooterBand();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel16, xrLabel15, txtPesoLiquido, txtPesoBruto, xrLabel5, xrLabel4, txtSubgrupo, xrLabel2, xrLabel1 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 55F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CreditoPresumido2", "{0:0.00#}") });
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(2285.582F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(484.4167F, 55F);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CreditoPresumido1", "{0:0.00#}") });
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1818.037F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(467.5449F, 55F);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtPesoLiquido
            // 
            txtPesoLiquido.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorAgregado", "{0:0.00#}") });
            txtPesoLiquido.Dpi = 254F;
            txtPesoLiquido.LocationFloat = new DevExpress.Utils.PointFloat(927.0429F, 0F);
            txtPesoLiquido.Name = "txtPesoLiquido";
            txtPesoLiquido.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            txtPesoLiquido.SizeF = new SizeF(308.3544F, 55F);
            txtPesoLiquido.StylePriority.UseTextAlignment = false;
            txtPesoLiquido.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtPesoBruto
            // 
            txtPesoBruto.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Agregado", "{0}%") });
            txtPesoBruto.Dpi = 254F;
            txtPesoBruto.LocationFloat = new DevExpress.Utils.PointFloat(716.5841F, 0F);
            txtPesoBruto.Name = "txtPesoBruto";
            txtPesoBruto.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            txtPesoBruto.SizeF = new SizeF(210.4587F, 54.99999F);
            txtPesoBruto.StylePriority.UseTextAlignment = false;
            txtPesoBruto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RecolhimentoReferente2", "{0:0.00#}") });
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1542.87F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(275.1666F, 55F);
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RecolhimentoReferente1", "{0:0.00#}") });
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1235.397F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(307.4731F, 55F);
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtSubgrupo
            // 
            txtSubgrupo.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "IcmsCreditado", "{0:0.00#}") });
            txtSubgrupo.Dpi = 254F;
            txtSubgrupo.LocationFloat = new DevExpress.Utils.PointFloat(409.3373F, 0F);
            txtSubgrupo.Name = "txtSubgrupo";
            txtSubgrupo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            txtSubgrupo.SizeF = new SizeF(307.2467F, 55F);
            txtSubgrupo.StylePriority.UseTextAlignment = false;
            txtSubgrupo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorContabil", "{0:0.00#}") });
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(127.4409F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(281.8963F, 55F);
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Cfop") });
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(127.4409F, 55F);
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel14, xrLabel13, lblPesoBruto, lblPesoLiquido, xrLabel21, xrLabel12, xrLabel11, xrLabel10, xrLabel9, xrLabel8 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending), new GroupField("Empresa", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 117.1108F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(2285.582F, 58.41996F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(484.418F, 58.6908F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Crédito Presumido";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1818.037F, 58.42F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(467.5449F, 58.6908F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Base de cálculo ";
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblPesoBruto
            // 
            lblPesoBruto.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblPesoBruto.Dpi = 254F;
            lblPesoBruto.LocationFloat = new DevExpress.Utils.PointFloat(716.5841F, 58.42001F);
            lblPesoBruto.Multiline = true;
            lblPesoBruto.Name = "lblPesoBruto";
            lblPesoBruto.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblPesoBruto.SizeF = new SizeF(210.4588F, 58.6908F);
            lblPesoBruto.StylePriority.UseBorders = false;
            lblPesoBruto.StylePriority.UseTextAlignment = false;
            lblPesoBruto.Text = "Agregado";
            lblPesoBruto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblPesoLiquido
            // 
            lblPesoLiquido.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblPesoLiquido.Dpi = 254F;
            lblPesoLiquido.LocationFloat = new DevExpress.Utils.PointFloat(927.0429F, 58.42001F);
            lblPesoLiquido.Multiline = true;
            lblPesoLiquido.Name = "lblPesoLiquido";
            lblPesoLiquido.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblPesoLiquido.SizeF = new SizeF(308.3541F, 58.6908F);
            lblPesoLiquido.StylePriority.UseBorders = false;
            lblPesoLiquido.StylePriority.UseTextAlignment = false;
            lblPesoLiquido.Text = "Valor Agregado";
            lblPesoLiquido.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(0.0007324219F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(2770F, 58.42F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "Entrada";
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1542.87F, 58.42001F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(275.1666F, 58.6908F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Específico 6%";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1235.397F, 58.42001F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(307.4735F, 58.6908F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Específico 1,1%";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(409.3372F, 58.42001F);
            xrLabel10.Multiline = true;
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(307.2468F, 58.6908F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "ICMS Creditado";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(127.4409F, 58.42001F);
            xrLabel9.Multiline = true;
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(281.8963F, 58.6908F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Valor Contábil";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42F);
            xrLabel8.Multiline = true;
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(127.4409F, 58.6908F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "CFOP\r\n";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { teste, xrLabel22, xrLabel20, xrLabel18, xrLabel19, xrLabel17, xrLabel7, xrLabel6, xrLabel3, xrLine2 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupFooter1.HeightF = 400.4859F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // teste
            // 
            teste.Dpi = 254F;
            teste.LocationFloat = new DevExpress.Utils.PointFloat(974.1074F, 90.71172F);
            teste.Name = "teste";
            teste.SizeF = new SizeF(1111.25F, 309.7742F);
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 12.18743F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(127.4409F, 54.99999F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "Total";
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RecolhimentoReferente2") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(1542.87F, 12.18745F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(275.1666F, 54.99999F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel20.Summary = xrSummary1;
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RecolhimentoReferente1") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1235.397F, 12.18745F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(307.4731F, 54.99999F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel18.Summary = xrSummary2;
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CreditoPresumido2") });
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(2285.582F, 12.1875F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(484.4167F, 54.99999F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel19.Summary = xrSummary3;
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CreditoPresumido1") });
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1818.037F, 12.1875F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(467.5449F, 54.99999F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Group;
            xrLabel17.Summary = xrSummary4;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorContabil") });
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(127.4409F, 12.18748F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(281.8963F, 54.99998F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:n2}";
            xrSummary5.Running = SummaryRunning.Group;
            xrLabel7.Summary = xrSummary5;
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorAgregado") });
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(927.0429F, 12.1874F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(308.3543F, 54.99999F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrSummary6.Running = SummaryRunning.Group;
            xrLabel6.Summary = xrSummary6;
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "IcmsCreditado") });
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(409.3373F, 12.1874F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(307.2467F, 54.99999F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:n2}";
            xrSummary7.Running = SummaryRunning.Group;
            xrLabel3.Summary = xrSummary7;
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLine2
            // 
            xrLine2.Dpi = 254F;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(2769.999F, 12.18746F);
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ApuracaoSistematicaAtacadistaDto);
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0.0007401572F, 0F);
            xrLabel23.Multiline = true;
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(974.1074F, 240.1733F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = resources.GetString("xrLabel23.Text");
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrLabel23 });
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 240.1733F;
            PageFooter.Name = "PageFooter";
            // 
            // RelatorioCreditoPresumidoSistematicaAtacadista
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1, PageFooter });
            DataSource = bindingSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2100;
            PageWidth = 2770;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
