/*
 * Builds a DevExpress report of rentals expected to start between two date-times, fetched from a
 * rental service. The constructor creates the two date parameters and exposes them through
 * Parametros. Their values must be set before ObterRelatorio runs, because it reads them for the
 * query and then swaps the designer data source for the returned list. The subtitle reads the same
 * two fields, so it shows the range that was queried.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.Report.Events.EventAggregator;
using Otus.Infraestrutura.Attributes;
using Otus.Infraestrutura.Enumeradores;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Locacao
{
    public partial class PrevisaoInicioLocacao : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Start of the query range. The same instance sits in Parametros, so edits made through
        /// that list reach both the query and the subtitle.
        /// </summary>
        private readonly DataHoraViewModel _dataInicial;
        private readonly DataHoraViewModel _dataFinal;

        /// <summary>
        /// Filled by the constructor in display order: initial date first, then final date.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public PrevisaoInicioLocacao()
        {
            // Sets objectDataSource1 as the DataSource, which only describes LocacaoRelatorioDto's
            // shape until ObterRelatorio replaces it with real rows.
            InitializeComponent();
            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
        }

        #region IRelatorio

        public string TituloRelatorio => "Previsões para inicio de locações";
        public string SubTituloRelatorio => $"De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}.";
        public bool Retrato => true;

        /// <summary>
        /// Awaits the service with the current range, copies the rows into a new list bound as
        /// DataSource, and returns this same instance. If the service yields null, the List
        /// constructor throws ArgumentNullException.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            var coisas = await DadosSistema.GetService().Canal<ILocacaoModuleService, Task<IEnumerable<LocacaoRelatorioDto>>>(x => x.ObterPrevisaoInicioLocacao(_dataInicial.DataHora, _dataFinal.DataHora));
            DataSource = new List<LocacaoRelatorioDto>(coisas);
            return this;
        }

        private bool _favorito;
        /// <summary>
        /// Publishes FavoritouRelatorioEvent on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool Favorito { get { return _favorito; } set { _favorito = value; DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value)); } }
        public string DescricaoDetalhada => "Previsões para inicio de locações reservadas.";

        #endregion
    }

    #region designer

    partial class PrevisaoInicioLocacao
    {

        private IContainer components = null;

        /// <summary>
        /// Disposes the container holding objectDataSource1 only when called with disposing true,
        /// then the base report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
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
        private XRLabel xrLabel1;
        private XRLabel totalQuartos;
        private XRLabel xrLabel14;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel19;
        private XRLabel xrLabel21;
        private XRLabel xrLabel5;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel7;
        private XRLabel xrLabel17;
        private XRLabel xrLabel12;
        private XRLabel xrLabel9;
        private XRLabel xrLabel2;
        private XRLabel xrLabel6;
        private XRLabel xrLabel11;
        private XRLabel xrLabel18;
        private XRLabel xrLabel8;

        /// <summary>
        /// Groups rows by the full DataInicial value in ascending order. Two starts on the same day
        /// at different times therefore form separate groups, each headed by the same dd/MM/yyyy
        /// date. Each group footer counts its rows (totalQuartos) and sums Valor as currency
        /// (xrLabel21, using the summary's default Sum).
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ExibirEntradas = new DevExpress.XtraReports.UI.FormattingRule();
            ExibirSaidas = new DevExpress.XtraReports.UI.FormattingRule();
            TotalValorBaseIcmsEntrada = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorContabilEntrada = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorIcmsEntrada = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorIsentoEntrada = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorOutrosEntrada = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorBaseIcmsSaida = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorContabilSaida = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorIcmsSaida = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorIsentoSaida = new DevExpress.XtraReports.UI.CalculatedField();
            TotalValorOutrosSaida = new DevExpress.XtraReports.UI.CalculatedField();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            totalQuartos = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel9, xrLabel2, xrLabel6, xrLabel11, xrLabel18, xrLabel8 });
            Detail.Dpi = 100F;
            Detail.HeightF = 27.33331F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel9.BorderWidth = 1.3F;
            xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "PessoaNome") });
            xrLabel9.Dpi = 100F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(3.178914E-05F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel9.SizeF = new System.Drawing.SizeF(227.5623F, 27.33331F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseBorderWidth = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrLabel9.WordWrap = false;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel2.BorderWidth = 1.3F;
            xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "PessoaDocumento") });
            xrLabel2.Dpi = 100F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(227.5624F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel2.SizeF = new System.Drawing.SizeF(138.8542F, 27.33331F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseBorderWidth = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrLabel2.WordWrap = false;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel6.BorderWidth = 1.3F;
            xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataInicial", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel6.Dpi = 100F;
            xrLabel6.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(366.4166F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel6.SizeF = new System.Drawing.SizeF(129.7709F, 27.33331F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseBorderWidth = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel11.BorderWidth = 1.3F;
            xrLabel11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Situacao") });
            xrLabel11.Dpi = 100F;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(496.1876F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel11.SizeF = new System.Drawing.SizeF(102.083F, 27.33331F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseBorderWidth = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel18.BorderWidth = 1.3F;
            xrLabel18.CanGrow = false;
            xrLabel18.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "ObjetoDescricao") });
            xrLabel18.Dpi = 100F;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(598.2706F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel18.SizeF = new System.Drawing.SizeF(219.6667F, 27.33331F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseBorderWidth = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel8.BorderWidth = 1.3F;
            xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Valor", "{0:n2}") });
            xrLabel8.Dpi = 100F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(817.9374F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel8.SizeF = new System.Drawing.SizeF(111.0626F, 27.33331F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseBorderWidth = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 6.00001F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ExibirEntradas
            // 
            ExibirEntradas.Name = "ExibirEntradas";
            // 
            // ExibirSaidas
            // 
            ExibirSaidas.Condition = "[Saidas].Count() > 0";
            ExibirSaidas.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            ExibirSaidas.Name = "ExibirSaidas";
            // 
            // TotalValorBaseIcmsEntrada
            // 
            TotalValorBaseIcmsEntrada.DataMember = "Entradas";
            TotalValorBaseIcmsEntrada.Expression = "Sum([ValorBaseIcms])";
            TotalValorBaseIcmsEntrada.Name = "TotalValorBaseIcmsEntrada";
            // 
            // TotalValorContabilEntrada
            // 
            TotalValorContabilEntrada.DataMember = "Entradas";
            TotalValorContabilEntrada.Expression = "Sum([ValorContabil])";
            TotalValorContabilEntrada.Name = "TotalValorContabilEntrada";
            // 
            // TotalValorIcmsEntrada
            // 
            TotalValorIcmsEntrada.DataMember = "Entradas";
            TotalValorIcmsEntrada.Expression = "Sum([ValorIcms])";
            TotalValorIcmsEntrada.Name = "TotalValorIcmsEntrada";
            // 
            // TotalValorIsentoEntrada
            // 
            TotalValorIsentoEntrada.DataMember = "Entradas";
            TotalValorIsentoEntrada.Expression = "Sum([ValorIsento])";
            TotalValorIsentoEntrada.Name = "TotalValorIsentoEntrada";
            // 
            // TotalValorOutrosEntrada
            // 
            TotalValorOutrosEntrada.DataMember = "Entradas";
            TotalValorOutrosEntrada.Expression = "Sum([ValorOutros])";
            TotalValorOutrosEntrada.Name = "TotalValorOutrosEntrada";
            // 
            // TotalValorBaseIcmsSaida
            // 
            TotalValorBaseIcmsSaida.DataMember = "Saidas";
            TotalValorBaseIcmsSaida.Expression = "Sum([ValorBaseIcms])";
            TotalValorBaseIcmsSaida.Name = "TotalValorBaseIcmsSaida";
            // 
            // TotalValorContabilSaida
            // 
            TotalValorContabilSaida.DataMember = "Saidas";
            TotalValorContabilSaida.Expression = "Sum([ValorContabil])";
            TotalValorContabilSaida.Name = "TotalValorContabilSaida";
            // 
            // TotalValorIcmsSaida
            // 
            TotalValorIcmsSaida.DataMember = "Saidas";
            TotalValorIcmsSaida.Expression = "Sum([ValorIcms])";
            TotalValorIcmsSaida.Name = "TotalValorIcmsSaida";
            // 
            // TotalValorIsentoSaida
            // 
            TotalValorIsentoSaida.DataMember = "Saidas";
            TotalValorIsentoSaida.Expression = "Sum([ValorIsento])";
            TotalValorIsentoSaida.Name = "TotalValorIsentoSaida";
            // 
            // TotalValorOutrosSaida
            // 
            TotalValorOutrosSaida.DataMember = "Saidas";
            TotalValorOutrosSaida.Expression = "Sum([ValorOutros])";
            TotalValorOutrosSaida.Name = "TotalValorOutrosSaida";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel5, xrLabel3, xrLabel4, xrLabel7, xrLabel17, xrLabel12, xrLabel1, xrLabel10 });
            GroupHeader1.Dpi = 100F;
            GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] { new DevExpress.XtraReports.UI.GroupField("DataInicial", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 78.97397F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel5
            // 
            xrLabel5.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel5.BorderWidth = 1.3F;
            xrLabel5.Dpi = 100F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(9.155273E-05F, 49.41667F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new System.Drawing.SizeF(227.5623F, 29.5573F);
            xrLabel5.StylePriority.UseBackColor = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseBorderWidth = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Cliente";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.BorderWidth = 1.3F;
            xrLabel3.Dpi = 100F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(227.5624F, 49.41667F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new System.Drawing.SizeF(138.8542F, 29.5573F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseBorderWidth = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Documento";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel4.BorderWidth = 1.3F;
            xrLabel4.Dpi = 100F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(366.4166F, 49.41666F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.SizeF = new System.Drawing.SizeF(129.771F, 29.5573F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseBorderWidth = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Data inicial";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel7.BorderWidth = 1.3F;
            xrLabel7.Dpi = 100F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(496.1876F, 49.41666F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.SizeF = new System.Drawing.SizeF(102.083F, 29.5573F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseBorderWidth = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Situação";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel17
            // 
            xrLabel17.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel17.BorderWidth = 1.3F;
            xrLabel17.Dpi = 100F;
            xrLabel17.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(598.2706F, 49.41667F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel17.SizeF = new System.Drawing.SizeF(219.6667F, 29.5573F);
            xrLabel17.StylePriority.UseBackColor = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseBorderWidth = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "Objeto locado";
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel12
            // 
            xrLabel12.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel12.BorderWidth = 1.3F;
            xrLabel12.Dpi = 100F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(817.9373F, 49.41666F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel12.SizeF = new System.Drawing.SizeF(111.0626F, 29.5573F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseBorderWidth = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Preço";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = System.Drawing.Color.Transparent;
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.BorderWidth = 1.3F;
            xrLabel1.Dpi = 100F;
            xrLabel1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 17.00001F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel1.SizeF = new System.Drawing.SizeF(142.8333F, 32.41666F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseBorderWidth = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "DATA DE INICIO:";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = System.Drawing.Color.Transparent;
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrLabel10.BorderWidth = 1.3F;
            xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataInicial", "{0:dd/MM/yyyy}") });
            xrLabel10.Dpi = 100F;
            xrLabel10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(142.8333F, 17.00001F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0, 100F);
            xrLabel10.SizeF = new System.Drawing.SizeF(786.1669F, 32.41666F);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseBorderWidth = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // totalQuartos
            // 
            totalQuartos.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            totalQuartos.BorderWidth = 1.3F;
            totalQuartos.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataInicial") });
            totalQuartos.Dpi = 100F;
            totalQuartos.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            totalQuartos.LocationFloat = new DevExpress.Utils.PointFloat(809.9375F, 0F);
            totalQuartos.Name = "totalQuartos";
            totalQuartos.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 10, 0, 0, 100F);
            totalQuartos.SizeF = new System.Drawing.SizeF(119.0625F, 25F);
            totalQuartos.StylePriority.UseBorders = false;
            totalQuartos.StylePriority.UseBorderWidth = false;
            totalQuartos.StylePriority.UseFont = false;
            totalQuartos.StylePriority.UsePadding = false;
            totalQuartos.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:#,#}";
            xrSummary1.Func = DevExpress.XtraReports.UI.SummaryFunc.Count;
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            totalQuartos.Summary = xrSummary1;
            totalQuartos.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel14
            // 
            xrLabel14.BackColor = System.Drawing.Color.Transparent;
            xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel14.BorderWidth = 1.3F;
            xrLabel14.Dpi = 100F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel14.SizeF = new System.Drawing.SizeF(809.9376F, 25F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseBorderWidth = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Total de inicios previstos:";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel19, xrLabel21, xrLabel14, totalQuartos });
            GroupFooter1.Dpi = 100F;
            GroupFooter1.HeightF = 50F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel19
            // 
            xrLabel19.BackColor = System.Drawing.Color.Transparent;
            xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel19.BorderWidth = 1.3F;
            xrLabel19.Dpi = 100F;
            xrLabel19.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(6.103516E-05F, 25F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel19.SizeF = new System.Drawing.SizeF(809.9377F, 25F);
            xrLabel19.StylePriority.UseBackColor = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseBorderWidth = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Total preço:";
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel21.BorderWidth = 1.3F;
            xrLabel21.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Valor") });
            xrLabel21.Dpi = 100F;
            xrLabel21.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(809.9376F, 25F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 10, 0, 0, 100F);
            xrLabel21.SizeF = new System.Drawing.SizeF(119.0624F, 25F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseBorderWidth = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:c2}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel21.Summary = xrSummary2;
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(LocacaoRelatorioDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // PrevisaoInicioLocacao
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1 });
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] { TotalValorBaseIcmsEntrada, TotalValorContabilEntrada, TotalValorIcmsEntrada, TotalValorIsentoEntrada, TotalValorOutrosEntrada, TotalValorBaseIcmsSaida, TotalValorContabilSaida, TotalValorIcmsSaida, TotalValorIsentoSaida, TotalValorOutrosSaida });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] { ExibirEntradas, ExibirSaidas });
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 6);
            PageHeight = 1268;
            PageWidth = 929;
            PaperKind = System.Drawing.Printing.PaperKind.A4Extra;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }

    #endregion
}
