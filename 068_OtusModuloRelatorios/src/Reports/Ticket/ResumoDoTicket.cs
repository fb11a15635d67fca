/*
 * Builds a portrait A4 summary report for one ticket and its entries. The constructor lays out the
 * bands and adds a ticket selection to Parametros. ObterRelatorio checks that a ticket reference
 * was chosen, asks the ticket module service for that ticket's summary, binds it as a one-item
 * data source and returns the same instance. A header and detail band show the ticket's own
 * fields, a nested band lists its Lancamentos, and a footer shows a page-running count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Ticket
{
    public class ResumoDoTicket : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Selection the caller fills in: its Referencia drives the service query and its Dto feeds
        /// SubTituloRelatorio.
        /// </summary>
        private readonly SelecaoViewModel<TicketDto> _ticket;
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private CalculatedField Idade;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ResumoDoTicket()
        {
            InitializeComponent();

            // Registered in Parametros so the caller can collect the ticket before ObterRelatorio
            // runs; left empty, validation throws.
            _ticket = new SelecaoViewModel<TicketDto>(new SelecaoDto { Titulo = "Ticket" }, "GerenciadorTicketListaView", true);
            Parametros.Add(_ticket);
        }

        #region IRelatorioParametros

        public string TituloRelatorio => "Resumo do ticket";

        /// <summary>
        /// Reads _ticket.Dto on each access, so it follows whatever ticket is currently selected.
        /// </summary>
        public string SubTituloRelatorio => $"Ticket {_ticket.Dto.DescricaoReferencia}";

        public bool Retrato => true;

        public string DescricaoDetalhada => $"Resumo do ticket com lançamentos de emissão e uso.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Runs before the service call so no query is sent with a blank reference.
            ValidarParametros();

            var ticket = await DadosSistema.GetService().Canal<ITicketModuleService, Task<TicketDto>>(x => x.ObterResumoTicket(_ticket.Referencia));

            // Replaces the design-time binding source, so the top-level bands print exactly this
            // one ticket.
            DataSource = new List<TicketDto> { ticket };

            // Returns this instance, so a second call rebinds the same report object.
            return this;
        }

        private void ValidarParametros()
        {
            // Whitespace-only references are rejected along with null and empty ones.
            if (string.IsNullOrWhiteSpace(_ticket.Referencia))
            {
                throw new Exception("O 'Ticket' deve ser informado.");
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so it is null only if that method
            // never ran.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and sizes are in tenths of a millimetre on a 2100 by 2970 A4 page.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            Detail = new DetailBand();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            Idade = new CalculatedField();
            bindingSource1 = new BindingSource(components);
            GroupFooter1 = new GroupFooterBand();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel24 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel20 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel23 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            Detail.Controls.AddRange(new XRControl[] { xrLabel11, xrLabel10, xrLabel14, xrLabel13, xrLabel12, xrLabel9, xrLabel8 });
            Detail.Dpi = 254F;
            Detail.HeightF = 95.67334F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;

            xrLabel11.Borders = BorderSide.None;
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new PointFloat(0F, 47.83667F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(153.4583F, 47.83667F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.Text = "Detalhe:";

            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TicketDetalheToText") });
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new PointFloat(153.4583F, 47.83667F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(1864.541F, 47.83667F);
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.TextAlignment = TextAlignment.TopLeft;
            xrLabel10.WordWrap = false;

            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PeriodoVigenciaFinal", "{0:dd/MM/yy HH:mm}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new PointFloat(1750.771F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(267.2292F, 47.83667F);
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.TopCenter;

            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Situacao.Descricao", "{0:dd/MM/yyyy}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new PointFloat(1256F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(224.8955F, 47.83667F);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.TopLeft;

            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataEmissao", "{0:dd/MM/yy HH:mm}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new PointFloat(1480.896F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(269.875F, 47.83667F);
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.TopCenter;

            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(438.4377F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(817.5623F, 47.83667F);
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = TextAlignment.TopLeft;
            xrLabel9.WordWrap = false;

            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Referencia") });
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(0F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(438.4377F, 47.83667F);

            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 5F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.HeightF = 58.42F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;

            xrLabel5.Borders = BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(1750.771F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(267.2292F, 58.42F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Vigência final";
            xrLabel5.TextAlignment = TextAlignment.TopCenter;

            xrLabel4.Borders = BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(1256F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(224.8955F, 58.42F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Situação";
            xrLabel4.TextAlignment = TextAlignment.TopLeft;

            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(1480.896F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(269.875F, 58.42F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Emissão";
            xrLabel3.TextAlignment = TextAlignment.TopCenter;

            xrLabel2.Borders = BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(438.4377F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(817.5623F, 58.42F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Descrição";
            xrLabel2.TextAlignment = TextAlignment.TopLeft;

            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(438.4377F, 58.42F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.Text = "Referência";

            Idade.DisplayName = "Idade";
            Idade.Expression = "DateDiffYear([DataNascimento],LocalDateTimeNow())";
            Idade.Name = "Idade";

            bindingSource1.DataSource = typeof(TicketDto);

            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel6 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 103.1875F;
            GroupFooter1.Name = "GroupFooter1";

            xrLabel7.Borders = BorderSide.Top;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lancamentos.SituacaoLancamentoTicket.Codigo") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel7.LocationFloat = new PointFloat(1848.666F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(169.3335F, 58.42F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrSummary1.Func = SummaryFunc.Count;
            xrSummary1.Running = SummaryRunning.Page;
            xrLabel7.Summary = xrSummary1;
            xrLabel7.TextAlignment = TextAlignment.TopRight;

            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel6.LocationFloat = new PointFloat(1663.458F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(185.2081F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Registros:";
            xrLabel6.TextAlignment = TextAlignment.TopRight;

            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2 });
            DetailReport.DataMember = "Lancamentos";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";

            Detail1.Controls.AddRange(new XRControl[] { xrLabel24, xrLabel16, xrLabel22, xrLabel21, xrLabel20 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 47.83667F;
            Detail1.Name = "Detail1";

            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lancamentos.ReferenciaTicketGerado") });
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(1716.375F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(301.6244F, 47.83667F);
            xrLabel24.WordWrap = false;

            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lancamentos.Observacao") });
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new PointFloat(912.9998F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(803.3751F, 47.83667F);
            xrLabel16.WordWrap = false;

            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lancamentos.NomeUsuario") });
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new PointFloat(667.8548F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(245.1449F, 47.83667F);
            xrLabel22.WordWrap = false;

            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lancamentos.DataHora", "{0:dd/MM/yyyy HH:mm:ss}") });
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new PointFloat(369.6461F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(298.2086F, 47.83667F);
            xrLabel21.WordWrap = false;

            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lancamentos.SituacaoLancamentoTicket.Descricao") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(0F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(369.6461F, 47.83667F);
            xrLabel20.WordWrap = false;

            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel23, xrLabel15, xrLabel19, xrLabel18, xrLabel17 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 58.42F;
            GroupHeader2.Name = "GroupHeader2";

            xrLabel23.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel23.Borders = BorderSide.Bottom;
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new PointFloat(1716.375F, 0F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(301.6254F, 58.42F);
            xrLabel23.StylePriority.UseBorderDashStyle = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.Text = "Referência origem";

            xrLabel15.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel15.Borders = BorderSide.Bottom;
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new PointFloat(912.9997F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(803.3752F, 58.42F);
            xrLabel15.StylePriority.UseBorderDashStyle = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.Text = "Observação";

            xrLabel19.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel19.Borders = BorderSide.Bottom;
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new PointFloat(667.8547F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(245.145F, 58.42F);
            xrLabel19.StylePriority.UseBorderDashStyle = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.Text = "Usuário";

            xrLabel18.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new PointFloat(369.6461F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(298.2086F, 58.42F);
            xrLabel18.StylePriority.UseBorderDashStyle = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.Text = "Data/hora";

            xrLabel17.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel17.Borders = BorderSide.Bottom;
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new PointFloat(0F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(369.6461F, 58.42F);
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.Text = "Situação";

            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1, DetailReport });
            CalculatedFields.AddRange(new CalculatedField[] { Idade });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new Margins(0, 82, 5, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
