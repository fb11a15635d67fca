/*
 * Builds a landscape DevExpress report that lists incoming invoices for a chosen date type and
 * period. The constructor registers three parameter view models in Parametros: a date-type combo,
 * a start date and an end date. ObterRelatorio reads their current values, calls the remote
 * movement-report service and binds the returned data to the report. InitializeComponent lays out
 * three areas: a header of column titles, a detail row bound to each record, and a page footer
 * that shows calculated sums of the money columns. Setting Favorito publishes an event with the
 * new value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada
{
    public class RelacaoNotasEntrada : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        readonly DataViewModel _dataInicial;
        readonly DataViewModel _dataFinal;
        readonly ComboBoxViewModel _tiposFiltroData;

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public RelacaoNotasEntrada()
        {
            InitializeComponent();

            // Copies each entry of TiposFiltroData.Dados into a code/description pair so the combo
            // box can list the date types.
            var tiposFiltroData = new List<CodigoDescricaoDto>(TiposFiltroData.Dados.Select(x => new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao }));

            _tiposFiltroData = new ComboBoxViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto { Titulo = "Tipo de data", Opcoes = tiposFiltroData }, "");
            Parametros.Add(_tiposFiltroData);

            _dataInicial = new DataViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
        }

        public string TituloRelatorio => "Relação de Notas de Entrada";
        /// <summary>
        /// Both dates are printed as day/month/year, taken from the same view models the query
        /// uses.
        /// </summary>
        public string SubTituloRelatorio => $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}.";
        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // The combo's selected item is dereferenced directly, so an item must be selected
            // before this runs.
            var relacaoNotasEntradaDto = await DadosSistema.GetService().Canal((IMovimentacaoRelatorioModuleService x) => x.ObterRelacaoNotasEntrada(_tiposFiltroData.ComboBox.ItemSelecionado.Codigo, _dataInicial.DataHora, _dataFinal.DataHora));

            // This replaces the design-time objectDataSource1, which only declares the
            // RelacaoNotaEntradaDto shape for the bindings, with the fetched data. The report
            // instance itself is returned.
            DataSource = relacaoNotasEntradaDto;

            return this;
        }

        public string DescricaoDetalhada => "Relação de notas de entrada, com situação concluído.";

        private bool _favorito;
        public bool Favorito
        {
            set
            {
                _favorito = value;

                // The event is published on every assignment, even when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
            get { return _favorito; }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns objectDataSource1, so disposing it also releases the design-time
            // data source.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        private GroupHeaderBand GroupHeader1;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel3;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell3;
        private XRLabel xrLabel10;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        /// <summary>
        /// These fields sum one record column each over the whole data source; the footer cells
        /// bind to them by name.
        /// </summary>
        private CalculatedField TotalValorBaseIcms;
        private CalculatedField TotalValorIcms;
        private CalculatedField TotalBaseIcmsSt;
        private CalculatedField TotalValorIcmsSt;
        private CalculatedField Total;

        /// <summary>
        /// The detail table is 1098 wide and its cell weights sum to 10.98, so one weight unit is
        /// 100. That makes Destinatário 348 wide, Número and Data 100 each, and each money column
        /// 110, matching the header labels. The footer table starts at 549 and spans 550, so it
        /// sits under the five money columns.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell4 = new XRTableCell();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            objectDataSource1 = new ObjectDataSource(components);
            GroupHeader1 = new GroupHeaderBand();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel3 = new XRLabel();
            PageFooter = new PageFooterBand();
            xrTable2 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell13 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableCell14 = new XRTableCell();
            xrTableCell11 = new XRTableCell();
            xrTableCell12 = new XRTableCell();
            xrLabel10 = new XRLabel();
            TotalValorBaseIcms = new CalculatedField();
            TotalValorIcms = new CalculatedField();
            TotalBaseIcmsSt = new CalculatedField();
            TotalValorIcmsSt = new CalculatedField();
            Total = new CalculatedField();
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)xrTable2).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail.Dpi = 100F;
            Detail.HeightF = 25F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            xrTable1.Dpi = 100F;
            xrTable1.Font = new Font("Segoe UI", 12F);
            xrTable1.LocationFloat = new PointFloat(1F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new SizeF(1098F, 25F);
            xrTable1.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell4, xrTableCell1, xrTableCell2, xrTableCell6, xrTableCell5, xrTableCell8, xrTableCell7, xrTableCell3 });
            xrTableRow1.Dpi = 100F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Destinatario") });
            xrTableCell4.Dpi = 100F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell4.StylePriority.UseBorders = false;
            xrTableCell4.StylePriority.UsePadding = false;
            xrTableCell4.Weight = 3.4799995393863234D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Numero") });
            xrTableCell1.Dpi = 100F;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell1.Weight = 0.9999997624935042D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Data", "{0:dd/MM/yyyy}") });
            xrTableCell2.Dpi = 100F;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell2.Weight = 1.0000003051757915D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorBaseIcms", "{0:n2}") });
            xrTableCell6.Dpi = 100F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell6.Weight = 1.1000000291889906D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorIcms", "{0:n2}") });
            xrTableCell5.Dpi = 100F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UseBorders = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell5.Weight = 1.1000006395405735D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorBaseIcmsSt", "{0:n2}") });
            xrTableCell8.Dpi = 100F;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.StylePriority.UseBorders = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell8.Weight = 1.0999994188374083D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorIcmsSt", "{0:n2}") });
            xrTableCell7.Dpi = 100F;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseBorders = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell7.Weight = 1.100000029188991D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorTotal", "{0:n2}") });
            xrTableCell3.Dpi = 100F;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell3.Weight = 1.100000639540573D;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 6.791655F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(RelacaoNotaEntradaDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel7, xrLabel6, xrLabel5, xrLabel4, xrLabel2, xrLabel1, xrLabel3 });
            GroupHeader1.Dpi = 100F;
            GroupHeader1.HeightF = 23F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.All;
            xrLabel8.Dpi = 100F;
            xrLabel8.Font = new Font("Segoe UI", 12F);
            xrLabel8.LocationFloat = new PointFloat(988.9999F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel8.SizeF = new SizeF(110F, 23F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "TOTAL";
            xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel7.Dpi = 100F;
            xrLabel7.Font = new Font("Segoe UI", 12F);
            xrLabel7.LocationFloat = new PointFloat(878.9999F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel7.SizeF = new SizeF(110F, 23F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "ICMS ST";
            xrLabel7.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel6.Dpi = 100F;
            xrLabel6.Font = new Font("Segoe UI", 12F);
            xrLabel6.LocationFloat = new PointFloat(769F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel6.SizeF = new SizeF(110F, 23F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Base ICMS ST";
            xrLabel6.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel5.Dpi = 100F;
            xrLabel5.Font = new Font("Segoe UI", 12F);
            xrLabel5.LocationFloat = new PointFloat(658.9999F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel5.SizeF = new SizeF(110F, 23F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "ICMS";
            xrLabel5.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel4.Dpi = 100F;
            xrLabel4.Font = new Font("Segoe UI", 12F);
            xrLabel4.LocationFloat = new PointFloat(548.9999F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel4.SizeF = new SizeF(110F, 23F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Base ICMS";
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel2.Dpi = 100F;
            xrLabel2.Font = new Font("Segoe UI", 12F);
            xrLabel2.LocationFloat = new PointFloat(448.9999F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel2.SizeF = new SizeF(100F, 23F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Data";
            xrLabel2.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel1.Dpi = 100F;
            xrLabel1.Font = new Font("Segoe UI", 12F);
            xrLabel1.LocationFloat = new PointFloat(348.9999F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel1.SizeF = new SizeF(100F, 23F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Número";
            xrLabel1.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel3.Dpi = 100F;
            xrLabel3.Font = new Font("Segoe UI", 12F);
            xrLabel3.LocationFloat = new PointFloat(0.9999911F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel3.SizeF = new SizeF(347.9999F, 23F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Destinatário";
            xrLabel3.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrTable2, xrLabel10 });
            PageFooter.Dpi = 100F;
            PageFooter.HeightF = 43F;
            PageFooter.Name = "PageFooter";
            // 
            // xrTable2
            // 
            xrTable2.AnchorVertical = VerticalAnchorStyles.Bottom;
            xrTable2.Borders = BorderSide.All;
            xrTable2.Dpi = 100F;
            xrTable2.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrTable2.LocationFloat = new PointFloat(548.9999F, 5.379995F);
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable2.SizeF = new SizeF(550.0001F, 25F);
            xrTable2.StylePriority.UseBorders = false;
            xrTable2.StylePriority.UseFont = false;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell13, xrTableCell10, xrTableCell14, xrTableCell11, xrTableCell12 });
            xrTableRow2.Dpi = 100F;
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1D;
            // 
            // xrTableCell13
            // 
            xrTableCell13.CanGrow = false;
            xrTableCell13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalValorBaseIcms", "{0:n2}") });
            xrTableCell13.Dpi = 100F;
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrTableCell13.StylePriority.UsePadding = false;
            xrTableCell13.StylePriority.UseTextAlignment = false;
            xrTableCell13.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell13.Weight = 0.66401587390153D;
            // 
            // xrTableCell10
            // 
            xrTableCell10.CanGrow = false;
            xrTableCell10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalValorIcms", "{0:n2}") });
            xrTableCell10.Dpi = 100F;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrTableCell10.StylePriority.UsePadding = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            xrTableCell10.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell10.Weight = 0.6640162423407432D;
            // 
            // xrTableCell14
            // 
            xrTableCell14.CanGrow = false;
            xrTableCell14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalBaseIcmsSt", "{0:n2}") });
            xrTableCell14.Dpi = 100F;
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrTableCell14.StylePriority.UsePadding = false;
            xrTableCell14.StylePriority.UseTextAlignment = false;
            xrTableCell14.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell14.Weight = 0.6640155054623169D;
            // 
            // xrTableCell11
            // 
            xrTableCell11.CanGrow = false;
            xrTableCell11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalValorIcmsSt", "{0:n2}") });
            xrTableCell11.Dpi = 100F;
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrTableCell11.StylePriority.UsePadding = false;
            xrTableCell11.StylePriority.UseTextAlignment = false;
            xrTableCell11.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell11.Weight = 0.6640162423407431D;
            // 
            // xrTableCell12
            // 
            xrTableCell12.CanGrow = false;
            xrTableCell12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrTableCell12.Dpi = 100F;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            xrTableCell12.StylePriority.UsePadding = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            xrTableCell12.TextAlignment = TextAlignment.MiddleRight;
            xrTableCell12.Weight = 0.6640159423121922D;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.None;
            xrLabel10.Dpi = 100F;
            xrLabel10.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel10.LocationFloat = new PointFloat(0.999999F, 5.379995F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel10.SizeF = new SizeF(113.1666F, 25F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Total Geral:";
            xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TotalValorBaseIcms
            // 
            TotalValorBaseIcms.Expression = "Sum([ValorBaseIcms])";
            TotalValorBaseIcms.Name = "TotalValorBaseIcms";
            // 
            // TotalValorIcms
            // 
            TotalValorIcms.Expression = "Sum([ValorIcms])";
            TotalValorIcms.Name = "TotalValorIcms";
            // 
            // TotalBaseIcmsSt
            // 
            TotalBaseIcmsSt.Expression = "Sum([ValorBaseIcmsSt])";
            TotalBaseIcmsSt.Name = "TotalBaseIcmsSt";
            // 
            // TotalValorIcmsSt
            // 
            TotalValorIcmsSt.Expression = "Sum([ValorIcmsSt])";
            TotalValorIcmsSt.Name = "TotalValorIcmsSt";
            // 
            // Total
            // 
            Total.Expression = "Sum([ValorTotal])";
            Total.Name = "Total";
            // 
            // RelacaoNotasEntrada
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, PageFooter });
            CalculatedFields.AddRange(new CalculatedField[] { TotalValorBaseIcms, TotalValorIcms, TotalBaseIcmsSt, TotalValorIcmsSt, Total });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 1, 0, 7);
            PageHeight = 850;
            PageWidth = 1100;
            Version = "15.2";
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)xrTable2).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
