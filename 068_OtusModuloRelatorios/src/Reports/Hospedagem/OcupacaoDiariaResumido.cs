/*
 * Builds a landscape A4 DevExpress report of room occupancy over a date range, with one row per
 * room and totals at the end. The constructor builds the layout and registers two date parameters,
 * start and end, in the public Parametros list. Callers can change those dates, then await
 * ObterRelatorio. That call fetches the stays for the period, binds them as the data source and
 * fills in the room count. Setting Favorito publishes an event through the system's event
 * publisher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Hospedagem
{
    public class OcupacaoDiariaResumido : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Holds the start date first and the end date second, in the order the constructor adds
        /// them.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        private readonly DataHoraViewModel _dataInicial;
        private readonly DataHoraViewModel _dataFinal;

        public OcupacaoDiariaResumido()
        {
            InitializeComponent();
            // The start defaults to today at midnight; the end defaults to the current time passed
            // through ToFinalDia.
            _dataInicial = new DataHoraViewModel(new TipoDto {Titulo = "Data inicial"}) {DataHora = DateTime.Now.Date};
            Parametros.Add(_dataInicial);
            _dataFinal = new DataHoraViewModel(new TipoDto {Titulo = "Data final"}) { DataHora = DateTime.Now.ToFinalDia() };
            Parametros.Add(_dataFinal);
        }

        public string TituloRelatorio => "Ocupação diária resumido";

        /// <summary>
        /// Reads both parameter values each time it is accessed, so it reflects any dates changed
        /// after construction.
        /// </summary>
        public string SubTituloRelatorio => $"De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}.";

        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // The service receives both dates as they stand when this call is made; the report is
            // only filled once the awaited call returns.
            var data = await DadosSistema.GetService().Canal<IHospedagemModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.HospedagemRelatorioDto>>>(x => x.ObterHospedagensPorPeriodoOcupacaoDiario(_dataInicial.DataHora, _dataFinal.DataHora));
            // This list replaces the design-time objectDataSource1. Ordering by Quarto keeps each
            // room's rows together, which suits the ascending Quarto group in the header band.
            DataSource = new List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.HospedagemRelatorioDto>(data.OrderBy(x => x.Quarto));
            // Counts distinct rooms, not rows: rows for rooms 101, 101 and 102 give "2".
            totalQuartos.Text = data.DistinctBy(x => x.Quarto).Count().ToString();
            return this;
        }

        #region IRelatorioGeracaoAutomatica

        private bool _favorito;

        /// <summary>
        /// The setter publishes FavoritouRelatorioEvent on every assignment, even when the value
        /// does not change.
        /// </summary>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        #endregion

        public string DescricaoDetalhada => "Lista de quartos com ocupação no período por quarto.";

        #region Designer

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private CalculatedField TotalValorBaseIcmsEntrada;
        private CalculatedField TotalValorContabilEntrada;
        private CalculatedField TotalValorIcmsEntrada;
        private CalculatedField TotalValorIsentoEntrada;
        private CalculatedField TotalValorOutrosEntrada;
        private CalculatedField TotalValorBaseIcmsSaida;
        private CalculatedField TotalValorContabilSaida;
        private CalculatedField TotalValorIcmsSaida;
        private CalculatedField TotalValorIsentoSaida;
        private CalculatedField TotalValorOutrosSaida;
        private FormattingRule ExibirEntradas;
        private FormattingRule ExibirSaidas;
        private GroupHeaderBand GroupHeader1;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel14;
        private XRLabel totalQuartos;
        private XRLabel xrLabel7;
        private XRLabel xrLabel21;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel3;
        private XRLabel xrLabel13;
        private XRLabel xrLabel15;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel20;
        private XRLabel xrLabel12;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel8;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell5;

        /// <summary>
        /// Disposes the designer's component container, which owns objectDataSource1, before the
        /// base report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Detail band has zero height, so the per-room row lives in GroupHeader1. Its value
        /// cells sum over the group, and the footer labels sum over the page.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            var xrSummary2 = new XRSummary();
            var xrSummary3 = new XRSummary();
            var xrSummary4 = new XRSummary();
            var xrSummary5 = new XRSummary();
            var xrSummary6 = new XRSummary();
            var xrSummary7 = new XRSummary();
            var xrSummary8 = new XRSummary();
            var xrSummary9 = new XRSummary();
            var xrSummary10 = new XRSummary();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ExibirEntradas = new FormattingRule();
            ExibirSaidas = new FormattingRule();
            TotalValorBaseIcmsEntrada = new CalculatedField();
            TotalValorContabilEntrada = new CalculatedField();
            TotalValorIcmsEntrada = new CalculatedField();
            TotalValorIsentoEntrada = new CalculatedField();
            TotalValorOutrosEntrada = new CalculatedField();
            TotalValorBaseIcmsSaida = new CalculatedField();
            TotalValorContabilSaida = new CalculatedField();
            TotalValorIcmsSaida = new CalculatedField();
            TotalValorIsentoSaida = new CalculatedField();
            TotalValorOutrosSaida = new CalculatedField();
            GroupHeader1 = new GroupHeaderBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            ReportFooter = new ReportFooterBand();
            xrLabel13 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel14 = new XRLabel();
            totalQuartos = new XRLabel();
            objectDataSource1 = new ObjectDataSource(components);
            ReportHeader = new ReportHeaderBand();
            xrLabel20 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel8 = new XRLabel();
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // Detail
            Detail.Dpi = 100F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.TopLeft;

            // TopMargin
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            // BottomMargin
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 6.00001F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            // ExibirEntradas
            ExibirEntradas.Name = "ExibirEntradas";

            // ExibirSaidas
            ExibirSaidas.Condition = "[Saidas].Count() > 0";
            ExibirSaidas.Formatting.Visible = DefaultBoolean.True;
            ExibirSaidas.Name = "ExibirSaidas";

            // Calculated fields
            TotalValorBaseIcmsEntrada.DataMember = "Entradas";
            TotalValorBaseIcmsEntrada.Expression = "Sum([ValorBaseIcms])";
            TotalValorBaseIcmsEntrada.Name = "TotalValorBaseIcmsEntrada";
            TotalValorContabilEntrada.DataMember = "Entradas";
            TotalValorContabilEntrada.Expression = "Sum([ValorContabil])";
            TotalValorContabilEntrada.Name = "TotalValorContabilEntrada";
            TotalValorIcmsEntrada.DataMember = "Entradas";
            TotalValorIcmsEntrada.Expression = "Sum([ValorIcms])";
            TotalValorIcmsEntrada.Name = "TotalValorIcmsEntrada";
            TotalValorIsentoEntrada.DataMember = "Entradas";
            TotalValorIsentoEntrada.Expression = "Sum([ValorIsento])";
            TotalValorIsentoEntrada.Name = "TotalValorIsentoEntrada";
            TotalValorOutrosEntrada.DataMember = "Entradas";
            TotalValorOutrosEntrada.Expression = "Sum([ValorOutros])";
            TotalValorOutrosEntrada.Name = "TotalValorOutrosEntrada";
            TotalValorBaseIcmsSaida.DataMember = "Saidas";
            TotalValorBaseIcmsSaida.Expression = "Sum([ValorBaseIcms])";
            TotalValorBaseIcmsSaida.Name = "TotalValorBaseIcmsSaida";
            TotalValorContabilSaida.DataMember = "Saidas";
            TotalValorContabilSaida.Expression = "Sum([ValorContabil])";
            TotalValorContabilSaida.Name = "TotalValorContabilSaida";
            TotalValorIcmsSaida.DataMember = "Saidas";
            TotalValorIcmsSaida.Expression = "Sum([ValorIcms])";
            TotalValorIcmsSaida.Name = "TotalValorIcmsSaida";
            TotalValorIsentoSaida.DataMember = "Saidas";
            TotalValorIsentoSaida.Expression = "Sum([ValorIsento])";
            TotalValorIsentoSaida.Name = "TotalValorIsentoSaida";
            TotalValorOutrosSaida.DataMember = "Saidas";
            TotalValorOutrosSaida.Expression = "Sum([ValorOutros])";
            TotalValorOutrosSaida.Name = "TotalValorOutrosSaida";

            // GroupHeader1
            GroupHeader1.Controls.AddRange(new XRControl[] { xrTable1 });
            GroupHeader1.Dpi = 100F;
            GroupHeader1.GroupFields.AddRange(new[] { new GroupField("Quarto", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 29.58334F;
            GroupHeader1.Name = "GroupHeader1";

            // xrTable1
            xrTable1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTable1.Dpi = 100F;
            xrTable1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTable1.LocationFloat = new PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new[] { xrTableRow1 });
            xrTable1.SizeF = new SizeF(1168.5F, 29.58334F);
            xrTable1.StylePriority.UseBorders = false;
            xrTable1.StylePriority.UseFont = false;

            // xrTableRow1
            xrTableRow1.Cells.AddRange(new[] { xrTableCell1, xrTableCell4, xrTableCell3, xrTableCell2, xrTableCell5 });
            xrTableRow1.Dpi = 100F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;

            // xrTableCell1
            xrTableCell1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell1.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Quarto") });
            xrTableCell1.Dpi = 100F;
            xrTableCell1.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrSummary1.Func = SummaryFunc.Avg;
            xrTableCell1.Summary = xrSummary1;
            xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell1.Weight = 2.395833052994629D;

            // xrTableCell4
            xrTableCell4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell4.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalQuantidadeDiarias") });
            xrTableCell4.Dpi = 100F;
            xrTableCell4.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell4.StylePriority.UseBorders = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UsePadding = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrSummary2.Running = SummaryRunning.Group;
            xrTableCell4.Summary = xrSummary2;
            xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell4.Weight = 3.5445791641257167D;

            // xrTableCell3
            xrTableCell3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell3.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalPrePagamento") });
            xrTableCell3.Dpi = 100F;
            xrTableCell3.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UsePadding = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrSummary3.Running = SummaryRunning.Group;
            xrTableCell3.Summary = xrSummary3;
            xrTableCell3.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell3.Weight = 2.542501534794427D;

            // xrTableCell2
            xrTableCell2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell2.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalFinanceiro") });
            xrTableCell2.Dpi = 100F;
            xrTableCell2.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrSummary4.Running = SummaryRunning.Group;
            xrTableCell2.Summary = xrSummary4;
            xrTableCell2.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell2.Weight = 2.017087105526593D;

            // xrTableCell5
            xrTableCell5.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell5.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalDiaria") });
            xrTableCell5.Dpi = 100F;
            xrTableCell5.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            xrTableCell5.StylePriority.UseBorders = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UsePadding = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrSummary5.Running = SummaryRunning.Group;
            xrTableCell5.Summary = xrSummary5;
            xrTableCell5.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell5.Weight = 1.180000048247708D;

            // ReportFooter
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel13, xrLabel15, xrLabel11, xrLabel3, xrLabel10, xrLabel9, xrLabel21, xrLabel7, xrLabel14, totalQuartos });
            ReportFooter.Dpi = 100F;
            ReportFooter.HeightF = 143.2084F;
            ReportFooter.Name = "ReportFooter";

            // xrLabel13
            xrLabel13.Borders = BorderSide.Top | BorderSide.Right;
            xrLabel13.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalQuantidadeDiarias") });
            xrLabel13.Dpi = 100F;
            xrLabel13.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel13.LocationFloat = new PointFloat(1070.25F, 42.20834F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            xrLabel13.SizeF = new SizeF(97.75024F, 25.00003F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UsePadding = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:#,#}";
            xrSummary6.Running = SummaryRunning.Page;
            xrLabel13.Summary = xrSummary6;
            xrLabel13.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel15
            xrLabel15.BackColor = Color.Transparent;
            xrLabel15.Borders = BorderSide.Left | BorderSide.Top;
            xrLabel15.Dpi = 100F;
            xrLabel15.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel15.LocationFloat = new PointFloat(884.3335F, 42.20834F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel15.SizeF = new SizeF(185.9167F, 25.00003F);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Total quantidades de diárias:";
            xrLabel15.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel11
            xrLabel11.Borders = BorderSide.Top | BorderSide.Right;
            xrLabel11.BorderWidth = 1F;
            xrLabel11.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalFinanceiro") });
            xrLabel11.Dpi = 100F;
            xrLabel11.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel11.LocationFloat = new PointFloat(1070.25F, 92.20836F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            xrLabel11.SizeF = new SizeF(97.75024F, 25F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseBorderWidth = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:c2}";
            xrSummary7.Running = SummaryRunning.Page;
            xrLabel11.Summary = xrSummary7;
            xrLabel11.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel3
            xrLabel3.BackColor = Color.Transparent;
            xrLabel3.Borders = BorderSide.Left | BorderSide.Top;
            xrLabel3.Dpi = 100F;
            xrLabel3.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel3.LocationFloat = new PointFloat(884.3335F, 92.20835F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new SizeF(185.9163F, 25F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Total pago no checkout:";
            xrLabel3.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel10
            xrLabel10.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel10.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalDiaria") });
            xrLabel10.Dpi = 100F;
            xrLabel10.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel10.LocationFloat = new PointFloat(1070.25F, 117.2084F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            xrLabel10.SizeF = new SizeF(97.75024F, 25.99998F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:c2}";
            xrSummary8.Running = SummaryRunning.Page;
            xrLabel10.Summary = xrSummary8;
            xrLabel10.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel9
            xrLabel9.BackColor = Color.Transparent;
            xrLabel9.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel9.Dpi = 100F;
            xrLabel9.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel9.LocationFloat = new PointFloat(884.3334F, 117.2083F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel9.SizeF = new SizeF(185.9163F, 26F);
            xrLabel9.StylePriority.UseBackColor = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Total diárias:";
            xrLabel9.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel21
            xrLabel21.Borders = BorderSide.Top | BorderSide.Right;
            xrLabel21.BorderWidth = 1F;
            xrLabel21.DataBindings.AddRange(new[] { new XRBinding("Text", null, "TotalPrePagamento") });
            xrLabel21.Dpi = 100F;
            xrLabel21.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel21.LocationFloat = new PointFloat(1070.25F, 67.20836F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            xrLabel21.SizeF = new SizeF(97.75024F, 25F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseBorderWidth = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:c2}";
            xrSummary9.Running = SummaryRunning.Page;
            xrLabel21.Summary = xrSummary9;
            xrLabel21.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel7
            xrLabel7.BackColor = Color.Transparent;
            xrLabel7.Borders = BorderSide.Left | BorderSide.Top;
            xrLabel7.Dpi = 100F;
            xrLabel7.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel7.LocationFloat = new PointFloat(884.3335F, 67.20837F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.SizeF = new SizeF(185.9163F, 25F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Total pré-pagamentos:";
            xrLabel7.TextAlignment = TextAlignment.MiddleRight;

            // xrLabel14
            xrLabel14.BackColor = Color.Transparent;
            xrLabel14.Borders = BorderSide.Left | BorderSide.Top;
            xrLabel14.Dpi = 100F;
            xrLabel14.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel14.LocationFloat = new PointFloat(884.334F, 17.20831F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel14.SizeF = new SizeF(185.9163F, 25.00003F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Total de quartos:";
            xrLabel14.TextAlignment = TextAlignment.MiddleRight;

            // totalQuartos
            totalQuartos.Borders = BorderSide.Top | BorderSide.Right;
            totalQuartos.Dpi = 100F;
            totalQuartos.Font = new Font("Segoe UI Semibold", 10F);
            totalQuartos.LocationFloat = new PointFloat(1070.25F, 17.20831F);
            totalQuartos.Name = "totalQuartos";
            totalQuartos.Padding = new PaddingInfo(2, 5, 0, 0, 100F);
            totalQuartos.SizeF = new SizeF(97.75024F, 25.00003F);
            totalQuartos.StylePriority.UseBorders = false;
            totalQuartos.StylePriority.UseFont = false;
            totalQuartos.StylePriority.UsePadding = false;
            totalQuartos.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:#,#}";
            xrSummary10.Func = SummaryFunc.Count;
            totalQuartos.Summary = xrSummary10;
            totalQuartos.TextAlignment = TextAlignment.MiddleRight;

            // objectDataSource1
            objectDataSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.HospedagemRelatorioDto);
            objectDataSource1.Name = "objectDataSource1";

            // ReportHeader
            ReportHeader.Controls.AddRange(new XRControl[] { xrLabel20, xrLabel12, xrLabel2, xrLabel1, xrLabel8 });
            ReportHeader.Dpi = 100F;
            ReportHeader.HeightF = 28.125F;
            ReportHeader.Name = "ReportHeader";

            // xrLabel20
            xrLabel20.BackColor = Color.Gainsboro;
            xrLabel20.Borders = BorderSide.All;
            xrLabel20.Dpi = 100F;
            xrLabel20.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel20.LocationFloat = new PointFloat(0.4998779F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel20.SizeF = new SizeF(239.5833F, 28.125F);
            xrLabel20.StylePriority.UseBackColor = false;
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Quarto";
            xrLabel20.TextAlignment = TextAlignment.MiddleCenter;

            // xrLabel12
            xrLabel12.BackColor = Color.Gainsboro;
            xrLabel12.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel12.Dpi = 100F;
            xrLabel12.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel12.LocationFloat = new PointFloat(240.0832F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel12.SizeF = new SizeF(354.2123F, 28.125F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Qtd. diárias";
            xrLabel12.TextAlignment = TextAlignment.MiddleCenter;

            // xrLabel2
            xrLabel2.BackColor = Color.Gainsboro;
            xrLabel2.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel2.Dpi = 100F;
            xrLabel2.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel2.LocationFloat = new PointFloat(594.5411F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new SizeF(254.1133F, 28.125F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Pré-pagamento";
            xrLabel2.TextAlignment = TextAlignment.MiddleCenter;

            // xrLabel1
            xrLabel1.BackColor = Color.Gainsboro;
            xrLabel1.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel1.Dpi = 100F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel1.LocationFloat = new PointFloat(848.7912F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new SizeF(201.709F, 28.125F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Pago no checkout";
            xrLabel1.TextAlignment = TextAlignment.MiddleCenter;

            // xrLabel8
            xrLabel8.BackColor = Color.Gainsboro;
            xrLabel8.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel8.Dpi = 100F;
            xrLabel8.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel8.LocationFloat = new PointFloat(1050.5F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel8.SizeF = new SizeF(118.0002F, 28.125F);
            xrLabel8.StylePriority.UseBackColor = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Total diárias";
            xrLabel8.TextAlignment = TextAlignment.MiddleCenter;

            // OcupacaoDiariaResumido
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, ReportFooter, ReportHeader });
            CalculatedFields.AddRange(new[] { TotalValorBaseIcmsEntrada, TotalValorContabilEntrada, TotalValorIcmsEntrada, TotalValorIsentoEntrada, TotalValorOutrosEntrada, TotalValorBaseIcmsSaida, TotalValorContabilSaida, TotalValorIcmsSaida, TotalValorIsentoSaida, TotalValorOutrosSaida });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            FormattingRuleSheet.AddRange(new[] { ExibirEntradas, ExibirSaidas });
            Landscape = true;
            Margins = new Margins(0, 0, 0, 6);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = PaperKind.A4;
            Version = "15.2";
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
