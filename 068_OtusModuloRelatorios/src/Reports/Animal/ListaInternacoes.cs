/*
 * Builds a DevExpress report listing internment records grouped by pet, filtered by user-chosen
 * parameters. The constructor registers four parameter view models in Parametros, and
 * ObterRelatorio reads their values when it is called and sends them to the internment service.
 * The rows that come back replace the report's data source. SubTituloRelatorio reads the same
 * parameters to describe the filter. InitializeComponent lays out one group header per
 * AnimalReferencia and a one-row detail table for each record.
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
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Animal
{
    public class ListaInternacoes : XtraReport, IRelatorioParametros
    {
        private readonly SelecaoViewModel<AnimalDto> _animal;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        /// <summary>
        /// Starts as false and is passed to the service as the last query argument.
        /// </summary>
        private readonly BoleanoViewModel _exibirObitosAltas;

        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private FormattingRule formattingRule1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel8;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel14;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel13;
        private XRLabel xrLabel3;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell8;

        /// <summary>
        /// Items are added in constructor order: pet, start date, end date, then the
        /// deaths/discharges flag.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ListaInternacoes()
        {
            _animal = new SelecaoViewModel<AnimalDto>(new SelecaoDto { Titulo = "Pet" }, "AnimalListaView", true);
            Parametros.Add(_animal);
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial de inclusão" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final de inclusão" });
            Parametros.Add(_dataFinal);
            _exibirObitosAltas = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir óbitos/altas", Valor = false }, "");
            Parametros.Add(_exibirObitosAltas);

            InitializeComponent();
        }

        public string TituloRelatorio => "Lista de internações";

        public string SubTituloRelatorio
        {
            get
            {
                // When no pet reference is set, the pet part is empty, so the subtitle ends with
                // ". " after the date range.
                var animal = HelperString.IsNullOrEmpty(_animal.Referencia) ? string.Empty : $"Pet: {_animal.DescricaoReferencia}";
                return $"Inclusão de {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}. {animal}";
            }
        }

        public bool Retrato => true;

        public async Task<XtraReport> ObterRelatorio()
        {
            // This overwrites the bindingSource1 data source set in InitializeComponent. The pet
            // reference is passed through even when it is empty.
            DataSource = await DadosSistema.GetService()
                .Canal<IInternacaoModuleService, Task<IEnumerable<InternacaoRelatorioDto>>>(
                    x => x.ObterInternacoesRelatorio(_dataInicial.DataHora, _dataFinal.DataHora, _animal.Referencia, _exibirObitosAltas.Valor));
            // Returns this same instance, so each call re-queries the service and rebinds the
            // report.
            return this;
        }

        public string DescricaoDetalhada => "Lista de internações com filtro por pet e por período de inclusão. Se o pet não for informado, o relatório irá ignorar este filtro.";

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // The event is published on every assignment, even when the value has not changed.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // bindingSource1 was created with this container, so disposing the container also
            // releases the binding source.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout uses tenths of a millimetre at 254 dpi on A4 (2100×2970). Groups are sorted
        /// ascending by AnimalReferencia. The detail row shows DataHoraInternacao as a date only
        /// and DataAltaObito with hours and minutes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            formattingRule1 = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel13 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel19 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Detail.HeightF = 63.5F;
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            xrTable1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTable1.Dpi = 254F;
            xrTable1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrTable1.LocationFloat = new PointFloat(0.0003273422F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new SizeF(2073F, 63.5F);
            xrTable1.StylePriority.UseBorders = false;
            xrTable1.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell1, xrTableCell2, xrTableCell6, xrTableCell8 });
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.Text = "Data da internação:";
            xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell1.Weight = 1.4232796059498034D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.Borders = BorderSide.Right | BorderSide.Bottom;
            xrTableCell2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataHoraInternacao", "{0:dd/MM/yyyy}") });
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell2.Weight = 2.6583039678380107D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.Borders = BorderSide.Left | BorderSide.Bottom;
            xrTableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TituloAltaObito") });
            xrTableCell6.Dpi = 254F;
            xrTableCell6.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new PaddingInfo(30, 0, 0, 0, 254F);
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UsePadding = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell6.Weight = 0.7817339090664936D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.Borders = BorderSide.Right | BorderSide.Bottom;
            xrTableCell8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataAltaObito", "{0:dd/MM/yyyy HH:mm}") });
            xrTableCell8.Dpi = 254F;
            xrTableCell8.Font = new Font("Segoe UI Semibold", 10F);
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrTableCell8.StylePriority.UseBorders = false;
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UsePadding = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell8.Weight = 3.298097811128475D;
            // 
            // formattingRule1
            // 
            formattingRule1.Condition = "[Obito]";
            formattingRule1.Formatting.Visible = DefaultBoolean.True;
            formattingRule1.Name = "formattingRule1";
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 13.22917F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel13, xrLabel3, xrLabel17, xrLabel16, xrLabel8, xrLabel11, xrLabel12, xrLabel14, xrLabel18, xrLabel19 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("AnimalReferencia", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 193.5551F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel13
            // 
            xrLabel13.BackColor = Color.Gainsboro;
            xrLabel13.Borders = BorderSide.Top;
            xrLabel13.BorderWidth = 1F;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Sexo") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel13.LocationFloat = new PointFloat(1151.221F, 52.48586F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(255.4471F, 71.64923F);
            xrLabel13.StylePriority.UseBackColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseBorderWidth = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = Color.Gainsboro;
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.BorderWidth = 1F;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 12F);
            xrLabel3.LocationFloat = new PointFloat(1002.367F, 52.48586F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(148.8535F, 71.64919F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseBorderWidth = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Sexo:";
            xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel17
            // 
            xrLabel17.BackColor = Color.Gainsboro;
            xrLabel17.Borders = BorderSide.Top | BorderSide.Right;
            xrLabel17.BorderWidth = 1F;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Idade") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel17.LocationFloat = new PointFloat(1555.521F, 52.48586F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(517.4789F, 71.64917F);
            xrLabel17.StylePriority.UseBackColor = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseBorderWidth = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = Color.Gainsboro;
            xrLabel16.Borders = BorderSide.Top;
            xrLabel16.BorderWidth = 1F;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Segoe UI", 12F);
            xrLabel16.LocationFloat = new PointFloat(1406.668F, 52.48586F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(148.8534F, 71.64916F);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseBorderWidth = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Idade:";
            xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.BackColor = Color.Gainsboro;
            xrLabel8.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Raca") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel8.LocationFloat = new PointFloat(1151.221F, 124.1351F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(921.7793F, 69.41998F);
            xrLabel8.StylePriority.UseBackColor = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.BackColor = Color.Gainsboro;
            xrLabel11.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 12F);
            xrLabel11.LocationFloat = new PointFloat(1002.368F, 124.135F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(148.853F, 69.42003F);
            xrLabel11.StylePriority.UseBackColor = false;
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.Text = "Raça:";
            // 
            // xrLabel12
            // 
            xrLabel12.BackColor = Color.Gainsboro;
            xrLabel12.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Especie") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel12.LocationFloat = new PointFloat(194.9445F, 124.1351F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.NullValueText = " ";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(807.4227F, 69.42002F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            // 
            // xrLabel14
            // 
            xrLabel14.BackColor = Color.Gainsboro;
            xrLabel14.Borders = BorderSide.Top;
            xrLabel14.BorderWidth = 1F;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "AnimalDescricao") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel14.LocationFloat = new PointFloat(194.9445F, 52.48586F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(807.4227F, 71.64915F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseBorderWidth = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel18
            // 
            xrLabel18.BackColor = Color.Gainsboro;
            xrLabel18.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 12F);
            xrLabel18.LocationFloat = new PointFloat(0.0004844666F, 124.135F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(194.944F, 69.41998F);
            xrLabel18.StylePriority.UseBackColor = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Espécie:";
            xrLabel18.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel19
            // 
            xrLabel19.BackColor = Color.Gainsboro;
            xrLabel19.Borders = BorderSide.Left | BorderSide.Top;
            xrLabel19.BorderWidth = 1F;
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 12F);
            xrLabel19.LocationFloat = new PointFloat(0.0004878309F, 52.48587F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(194.944F, 71.64915F);
            xrLabel19.StylePriority.UseBackColor = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseBorderWidth = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Pet:";
            xrLabel19.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(InternacaoRelatorioDto);
            // 
            // ListaInternacoes
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1 });
            Borders = BorderSide.Left;
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] { formattingRule1 });
            Margins = new Margins(0, 27, 0, 13);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
