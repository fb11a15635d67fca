/*
 * Builds a landscape A4 report listing transfers between accounts. The constructor creates the
 * filter view models and exposes them through Parametros. ObterRelatorio then sends the chosen
 * values to the transfer report service and binds the returned TransferenciaDto list as the data
 * source. The subtitle is built from the same filter objects, so it reflects whatever was selected
 * when it is read. Rows are grouped by company tax number, and the report footer shows a
 * report-wide summary of Valor.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesTransferencias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Transferencia
{
    public class Transferencias : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Order matters: hosts see the filters in the sequence they are added, and Consolidado
        /// comes first only when it is added at all.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly BoleanoViewModel _consolidado;
        private readonly ComboBoxViewModel _situacao;
        private readonly SelecaoViewModel<ContaDto> _contaOrigem;
        private readonly SelecaoViewModel<ContaDto> _contaDestino;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel20;
        private CalculatedField DiasAtraso;
        private XRLabel xrLabel29;
        private XRLabel xrLabel2;
        private XRLabel xrLabel9;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel15;
        private XRLine xrLine1;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;

        #region Construtores
        public Transferencias()
        {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto()
            { Titulo = "Consolidado", Valor = false }, "");
            // The consolidated option is offered only to a head office in a head-office/branch
            // setup. Elsewhere it stays false, but it is still sent to the service.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }

            _dataInicial = new DataViewModel(new TipoDto
            {
                Titulo = "Data de competência inicial"
            });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto
            {
                Titulo = "Data de competência final"
            });
            Parametros.Add(_dataFinal);

            _contaOrigem = new SelecaoViewModel<ContaDto>(new SelecaoDto
            {
                Titulo = "Conta de origem",
            }, "ContaListaView", true);
            Parametros.Add(_contaOrigem);

            _contaDestino = new SelecaoViewModel<ContaDto>(new SelecaoDto
            {
                Titulo = "Conta de destino",
            }, "ContaListaView", true);
            Parametros.Add(_contaDestino);

            // Code 99 acts as the catch-all "Todas" entry alongside the two concrete situations.
            var Situacoes = new List<Situacao>
                {new Situacao(99, "Todas", string.Empty), new Incluido(), new Estornado()};
            _situacao = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação",
                Opcoes = Situacoes.Select(item => new CodigoDescricaoDto
                {
                    Codigo = item.Codigo,
                    Descricao = item.Descricao
                })
            }, "");
            Parametros.Add(_situacao);
        }

        #endregion
        #region Propriedades Públicas

        public string TituloRelatorio => "Lista de transferências entre contas";

        public string SubTituloRelatorio
        {
            get
            {
                // An empty account description means no account was chosen. For example, with no
                // origin account selected, the subtitle reads "Conta de origem: Todas.".
                string ContaOrigem = _contaOrigem.DescricaoReferencia.IsNullOrEmpty() ? "Todas" : _contaOrigem.DescricaoReferencia;
                string ContaDestino = _contaDestino.DescricaoReferencia.IsNullOrEmpty() ? "Todas" :  _contaDestino.DescricaoReferencia;
                // ItemSelecionado is read directly, so a situation must already be selected before
                // the subtitle is built.
                return $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}." +
                       $" Conta de origem: {ContaOrigem}." +
                       $" Conta de destino: {ContaDestino}." +
                       $" Situação: {_situacao.ComboBox.ItemSelecionado.Descricao}.";
            }
        }

        public bool Retrato => false;

        /// <summary>
        /// Replaces the design-time bindingSource1 with the service result and returns this same
        /// instance, so it must be called before rendering. Each call queries the service again.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            DataSource = await DadosSistema.GetService().Canal<ITransferenciaRelatorioModuleService, Task<IEnumerable<TransferenciaDto>>>(
                async (x) =>  await x.ObterListaDeTransferencias(_dataInicial.DataHora,_dataFinal.DataHora,_situacao.ComboBox.ItemSelecionado.Codigo,_contaOrigem.Referencia,_contaDestino.Referencia,_consolidado.Valor));
            return this;
        }
        #endregion

        #region IRelatorioTextoPronto
        public string DescricaoDetalhada
            =>
                "Lista de transferências entre contas por período, conta de origem, conta de destino e situação.";
        public bool Favorito
        {
            get { return _favorito; }
            // The event is published on every assignment, even when the value does not change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher()
                     .Publish<FavoritouRelatorioEvent>(new FavoritouRelatorioEvent(this, value));
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer container, which owns bindingSource1, before the base report is
        /// released.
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
        /// The layout uses Dpi 254 with ReportUnit TenthsOfAMillimeter, so every coordinate is in
        /// tenths of a millimetre. Page 2970 x 2100 with zero margins is a full A4 sheet in
        /// landscape, and the header line spans about 2945 of it. The group header repeats the
        /// company and the column titles for each Empresa.CpfCnpjFormatado value, sorted ascending.
        /// Detail labels reuse the header columns' X positions and widths so values line up under
        /// their titles. The footer total on xrLabel5 runs over the whole report and uses the same
        /// n2 format as each row's Valor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            Detail = new DetailBand();
            xrLabel4 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel20 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new BindingSource(components);
            DiasAtraso = new CalculatedField();
            xrLabel9 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLine1 = new XRLine();
            xrLabel49 = new XRLabel();
            xrLabel48 = new XRLabel();
            xrLabel47 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel3 = new XRLabel();
            xrLabel1 = new XRLabel();
            ReportFooter = new ReportFooterBand();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // Detail
            Detail.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel2, xrLabel29, xrLabel25, xrLabel23, xrLabel20 });
            Detail.Dpi = 254f;
            Detail.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail.HeightF = 58.42f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;

            // xrLabel4
            xrLabel4.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Situacao.Descricao") });
            xrLabel4.Dpi = 254f;
            xrLabel4.LocationFloat = new PointFloat(2521.084f, 0f);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel4.SizeF = new SizeF(206.9583f, 58.42f);
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.WordWrap = false;

            // xrLabel2
            xrLabel2.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Documento") });
            xrLabel2.Dpi = 254f;
            xrLabel2.LocationFloat = new PointFloat(1265.417f, 0f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel2.SizeF = new SizeF(320.146f, 58.42f);
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.WordWrap = false;

            // xrLabel29
            xrLabel29.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Observacao") });
            xrLabel29.Dpi = 254f;
            xrLabel29.LocationFloat = new PointFloat(1585.564f, 0f);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel29.SizeF = new SizeF(935.5203f, 58.42f);
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.WordWrap = false;

            // xrLabel25
            xrLabel25.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Valor", "{0:n2}") });
            xrLabel25.Dpi = 254f;
            xrLabel25.LocationFloat = new PointFloat(2728.042f, 0f);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel25.SizeF = new SizeF(217.9578f, 58.42f);
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "xrLabel25";
            xrLabel25.TextAlignment = TextAlignment.TopRight;

            // xrLabel23
            xrLabel23.DataBindings.AddRange(new[] { new XRBinding("Text", null, "DataHoraCompetencia", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel23.Dpi = 254f;
            xrLabel23.LocationFloat = new PointFloat(809.625f, 0f);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel23.SizeF = new SizeF(455.7917f, 58.42f);
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = TextAlignment.TopCenter;

            // xrLabel20
            xrLabel20.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Descricao") });
            xrLabel20.Dpi = 254f;
            xrLabel20.LocationFloat = new PointFloat(0f, 0f);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel20.SizeF = new SizeF(809.625f, 58.42f);

            // TopMargin
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 0f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            // BottomMargin
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 0f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            // bindingSource1
            bindingSource1.DataSource = typeof(TransferenciaDto);

            // DiasAtraso
            DiasAtraso.Expression = "Iif(DateDiffDay([DataVencimento],LocalDateTimeNow()) > 0, DateDiffDay([DataVencimento],LocalDateTimeNow()),0)";
            DiasAtraso.Name = "DiasAtraso";

            // xrLabel9
            xrLabel9.Dpi = 254f;
            xrLabel9.LocationFloat = new PointFloat(0f, 81.70827f);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel9.SizeF = new SizeF(809.625f, 58.41998f);
            xrLabel9.Text = "Descrição";

            // xrLabel12
            xrLabel12.Dpi = 254f;
            xrLabel12.LocationFloat = new PointFloat(809.625f, 81.70827f);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel12.SizeF = new SizeF(455.7917f, 58.41998f);
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Data/hora competência";
            xrLabel12.TextAlignment = TextAlignment.TopLeft;

            // xrLabel13
            xrLabel13.Dpi = 254f;
            xrLabel13.LocationFloat = new PointFloat(1585.563f, 81.70823f);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel13.SizeF = new SizeF(935.521f, 58.42001f);
            xrLabel13.StylePriority.UsePadding = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Observação";
            xrLabel13.TextAlignment = TextAlignment.TopLeft;

            // xrLabel15
            xrLabel15.Dpi = 254f;
            xrLabel15.LocationFloat = new PointFloat(2728.042f, 81.70827f);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel15.SizeF = new SizeF(217.9575f, 58.42001f);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Valor";
            xrLabel15.TextAlignment = TextAlignment.TopRight;

            // xrLine1
            xrLine1.BorderDashStyle = BorderDashStyle.Solid;
            xrLine1.Dpi = 254f;
            xrLine1.LineStyle = DashStyle.Dash;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new PointFloat(1.186842f, 140.1282f);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(2944.813f, 5.291672f);
            xrLine1.StylePriority.UseBorderDashStyle = false;

            // xrLabel49
            xrLabel49.Borders = BorderSide.Top;
            xrLabel49.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Empresa.Nome") });
            xrLabel49.Dpi = 254f;
            xrLabel49.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel49.LocationFloat = new PointFloat(682.3546f, 0f);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel49.SizeF = new SizeF(2263.645f, 58.42f);
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;

            // xrLabel48
            xrLabel48.Borders = BorderSide.Top;
            xrLabel48.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Empresa.CpfCnpjFormatado") });
            xrLabel48.Dpi = 254f;
            xrLabel48.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel48.LocationFloat = new PointFloat(236.4791f, 0f);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel48.SizeF = new SizeF(445.8755f, 58.42f);
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;

            // xrLabel47
            xrLabel47.Borders = BorderSide.Top;
            xrLabel47.Dpi = 254f;
            xrLabel47.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel47.LocationFloat = new PointFloat(1f, 0f);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel47.SizeF = new SizeF(235.4791f, 58.42f);
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.Text = "Empresa:";

            // GroupHeader1
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel3, xrLabel1, xrLabel47, xrLabel48, xrLabel49, xrLine1, xrLabel15, xrLabel13, xrLabel12, xrLabel9 });
            GroupHeader1.Dpi = 254f;
            GroupHeader1.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            GroupHeader1.GroupFields.AddRange(new[] { new GroupField("Empresa.CpfCnpjFormatado", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 145.4199f;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;

            // xrLabel3
            xrLabel3.Dpi = 254f;
            xrLabel3.LocationFloat = new PointFloat(2521.084f, 81.70819f);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel3.SizeF = new SizeF(206.9583f, 58.42f);
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Situação";
            xrLabel3.TextAlignment = TextAlignment.TopLeft;

            // xrLabel1
            xrLabel1.Dpi = 254f;
            xrLabel1.LocationFloat = new PointFloat(1265.417f, 81.70823f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(10, 5, 0, 0, 254f);
            xrLabel1.SizeF = new SizeF(320.146f, 58.42001f);
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Documento";
            xrLabel1.TextAlignment = TextAlignment.TopLeft;

            // ReportFooter
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel5 });
            ReportFooter.Dpi = 254f;
            ReportFooter.HeightF = 58.42f;
            ReportFooter.Name = "ReportFooter";

            // xrLabel5
            xrLabel5.Borders = BorderSide.Top;
            xrLabel5.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Valor") });
            xrLabel5.Dpi = 254f;
            xrLabel5.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new PointFloat(2728.042f, 0f);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel5.SizeF = new SizeF(217.9573f, 58.42f);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel5.Summary = xrSummary1;
            xrLabel5.TextAlignment = TextAlignment.TopRight;

            // xrLabel6
            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.Dpi = 254f;
            xrLabel6.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel6.LocationFloat = new PointFloat(2510.085f, 0f);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel6.SizeF = new SizeF(217.9573f, 58.42f);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Total:";
            xrLabel6.TextAlignment = TextAlignment.TopRight;

            // Transferencias
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, ReportFooter });
            CalculatedFields.AddRange(new[] { DiasAtraso });
            DataSource = bindingSource1;
            Dpi = 254f;
            Landscape = true;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
