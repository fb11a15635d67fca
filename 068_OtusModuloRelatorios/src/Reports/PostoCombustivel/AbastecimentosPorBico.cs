/*
 * Builds a DevExpress report of fuel dispenses grouped by nozzle. The constructor creates three
 * parameter view models: nozzle, start date/time and end date/time. ObterRelatorio reads their
 * values and asks IPostoCombustivelRelatorioModuleService for the dispenses through the
 * DadosSistema channel. It then sorts the results and binds them as the data source. The layout is
 * built in InitializeComponent and shows one row per nozzle with summed litres, plus a report-wide
 * total.
 */
namespace Otus.Modulo.Relatorios.Reports.PostoCombustivel
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Threading.Tasks;
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
    using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
    using MelriRa.Distributed.Wcf.Main.Bootstrap;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using MelriRa.Infrastructure.Crosscutting.Report;
    using MelriRa.Infrastructure.Crosscutting.Report.Events;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels.Tipos;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class AbastecimentosPorBico : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// The constructor fills this with the nozzle selection, then the start and end date/time,
        /// in that order.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        private readonly SelecaoViewModel<BicoDto> _bico;

        private readonly DataHoraViewModel _dataHoraInicial;

        private readonly DataHoraViewModel _dataHoraFinal;

        private bool _favorito;

        private System.ComponentModel.IContainer components;

        private DetailBand Detail;

        private TopMarginBand TopMargin;

        private BottomMarginBand BottomMargin;

        private System.Windows.Forms.BindingSource bindingSource1;

        private XRLabel xrLabel11;

        private XRLabel xrLabel12;

        private XRLabel xrLabel17;

        private GroupHeaderBand GroupHeader1;

        private XRLabel xrLabel1;

        private PageHeaderBand PageHeader;

        private XRLabel xrLabel2;

        private XRLabel xrLabel3;

        private XRLabel xrLabel5;

        private ReportFooterBand ReportFooter;

        private XRLabel xrLabel4;

        public AbastecimentosPorBico()
        {
            InitializeComponent();
            _bico = new SelecaoViewModel<BicoDto>(new SelecaoDto { Titulo = "Bico" }, "BicoListaView", true);
            Parametros.Add(_bico);
            _dataHoraInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" });
            Parametros.Add(_dataHoraInicial);
            _dataHoraFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" });
            Parametros.Add(_dataHoraFinal);
        }

        #region IViewModelItemImprimirRelatorio

        public string TituloRelatorio => "Abastecimentos por bico";

        public string SubTituloRelatorio
        {
            get
            {
                // When a nozzle is selected the text reads like "Bico 3. De … até …"; otherwise
                // only the period part appears.
                var retorno = string.Empty;

                if (!string.IsNullOrEmpty(_bico.DescricaoReferencia))
                {
                    retorno += $"Bico {_bico.DescricaoReferencia}. ";
                }

                retorno += $"De {_dataHoraInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataHoraFinal.DataHora:dd/MM/yyyy HH:mm}";

                return retorno;
            }
        }

        public bool Retrato => true;

        /// <summary>
        /// The text says that leaving the nozzle empty shows every nozzle, so the service is
        /// expected to treat an empty reference that way.
        /// </summary>
        public string DescricaoDetalhada => "Lista de abastecimentos realizados por bico, exceto aferições, com filtro por " +
                                            "bico de abastecimento e período de data e hora do abastecimento. Não informe o bico " +
                                            "para mostrar de todos.";

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            // Every assignment publishes FavoritouRelatorioEvent, even when the value does not
            // change.
            set
            {
                _favorito = value;

                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The parameter values are copied into locals before the await, so the service call
            // uses the values as they were when the report was requested.
            var bicoReferencia = _bico.Referencia;
            var dataHoraInicial = _dataHoraInicial.DataHora;
            var dataHoraFinal = _dataHoraFinal.DataHora;
            var abastecimentos = await DadosSistema.GetService().Canal<IPostoCombustivelRelatorioModuleService, Task<IEnumerable<AbastecimentoDto>>>(
                service =>
                {
                    return service.ObterAbastecimentosPorBico(bicoReferencia, dataHoraInicial, dataHoraFinal);
                });

            // Sorting by nozzle matches the group field on NumeroDoBicoNoSoftware. ThenBy orders
            // the dispenses of one nozzle by time. Assigning here replaces the design-time
            // bindingSource1 set in InitializeComponent.
            DataSource = abastecimentos.OrderBy(x => x.NumeroDoBicoNoSoftware).ThenBy(x => x.DataHora).ToListEmptyWhenNull();

            // The method returns this same report instance, now bound to the new data.
            return this;
        }
        #endregion

        /// <summary>
        /// Disposing components also releases bindingSource1, because it was created with that
        /// container.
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
        /// The Detail band has zero height and no controls, so each printed line comes from
        /// GroupHeader1. That is one line per nozzle, with the fuel and a group-running summary of
        /// Litros. In the footer, resumoTotal runs over the whole report with format "{0:#.00#}",
        /// so 1234.5 prints as 1234.50. Sizes are in tenths of a millimetre on portrait A4.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resumoBico = new XRSummary();
            var resumoTotal = new XRSummary();
            Detail = new DetailBand();
            xrLabel17 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            GroupHeader1 = new GroupHeaderBand();
            xrLabel1 = new XRLabel();
            PageHeader = new PageHeaderBand();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel5 = new XRLabel();
            ReportFooter = new ReportFooterBand();
            xrLabel4 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();

            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            xrLabel17.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Litros") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 12F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1555.563F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(463.021F, 55F);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            resumoBico.Running = SummaryRunning.Group;
            xrLabel17.Summary = resumoBico;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            xrLabel12.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Combustivel") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI", 12F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(280.4583F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(1275.104F, 55F);
            xrLabel12.StylePriority.UseFont = false;

            xrLabel11.DataBindings.AddRange(new[] { new XRBinding("Text", null, "NumeroDoBicoNoSoftware") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Segoe UI", 12F);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(280.4583F, 55F);
            xrLabel11.StylePriority.UseFont = false;

            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            bindingSource1.DataSource = typeof(AbastecimentoDto);

            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel12, xrLabel11, xrLabel17 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.GroupFields.AddRange(new[] { new GroupField("NumeroDoBicoNoSoftware", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 60.2917F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;

            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.DataBindings.AddRange(new[] { new XRBinding("Text", null, "Litros") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1555.562F, 25.00001F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(463.0214F, 69.00333F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            resumoTotal.FormatString = "{0:#.00#}";
            resumoTotal.Running = SummaryRunning.Report;
            xrLabel1.Summary = resumoTotal;
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            PageHeader.Controls.AddRange(new XRControl[] { xrLabel2, xrLabel3, xrLabel5 });
            PageHeader.Dpi = 254F;
            PageHeader.HeightF = 83.42004F;
            PageHeader.Name = "PageHeader";

            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 12F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25.00001F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(280.4583F, 58.41998F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Nº do bico";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Segoe UI", 12F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(280.4583F, 25.00001F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(1275.104F, 58.42001F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Combustível";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI", 12F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1555.563F, 25.00001F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(463.021F, 58.41999F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Volume abastecido";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;

            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel1 });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 121.7083F;
            ReportFooter.Name = "ReportFooter";

            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1399.646F, 25.00001F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(155.9169F, 69.00333F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Total:";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;

            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, PageHeader, ReportFooter });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
