/*
 * Builds a landscape DevExpress report of CT-e romaneios grouped by the tomador's city. The
 * constructor creates the date, situation, ordering and summary parameters and exposes them
 * through Parametros. ObterRelatorio reads those parameters, fetches rows from the remote romaneio
 * service and sorts them. It then binds the rows to both this report and the footer subreport.
 * InitializeComponent lays out a city group header, one detail row per romaneio and a footer
 * holding a totals label and the subreport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Relatorios.Reports.RomaneioConhecimentoTransporteEletronico
{
    public class RomaneiosConhecimentoTransporteEletronicoPorCidadeBairro : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _situacaoComboBox;
        private readonly BoleanoViewModel _mostrarResumoPorBairro;
        /// <summary>
        /// Backing value for Favorito; it is changed only through the property so that each change
        /// is published.
        /// </summary>
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private XRLabel xrLabel46;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell5;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel2;
        private XRTableCell xrTableCell7;
        private XRLabel xrLabel3;
        private XRSubreport xrSubreport1;
        private ReportFooterBand ReportFooter;
        private XRLabel totais;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell8;
        private XRLabel xrLabel1;
        private XRLabel xrLabel4;

        /// <summary>
        /// Filled in the constructor in display order. ObterRelatorio reads values through the
        /// private fields, not by position in this list.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public RomaneiosConhecimentoTransporteEletronicoPorCidadeBairro()
        {
            InitializeComponent();

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            var situacao = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Aguardando" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Concluído" }
            };
            // The selected Codigo (1 or 2) is passed unchanged to the service as the situation
            // filter.
            _situacaoComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação", Opcoes = situacao }, "");
            Parametros.Add(_situacaoComboBox);

            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Bairro tomador" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Número do romaneio" }
            };
            // Codes 1 and 2 match the cases of the switch in ObterRelatorio.
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenacoes }, "");
            Parametros.Add(_ordenacoesComboBox);

            // Starts false, so the footer totals label and subreport stay hidden unless the user
            // ticks it.
            _mostrarResumoPorBairro = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar resumo por bairro", Valor = false }, "");
            Parametros.Add(_mostrarResumoPorBairro);
        }

        public string TituloRelatorio => "Romaneios de CT-e por cidade e bairro";

        public string SubTituloRelatorio {
            get {
                // Needs an item selected in the situation combo, since its Descricao is read
                // directly. Dates print as day/month/year, e.g. 05/03/2020.
                return String.Format("Filtrado por situação: {0}. De {1:dd/MM/yyyy} até {2:dd/MM/yyyy}.", _situacaoComboBox.ComboBox.ItemSelecionado.Descricao, _dataInicial.DataHora, _dataFinal.DataHora);
            }
        }

        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // Awaits the remote call through the system channel, passing the period and the
            // situation code.
            var retorno = await DadosSistema.GetService().Canal<IRomaneioConhecimentoTransporteEletronicoModuleService, Task<IEnumerable<RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto>>>(
                service => service.ObterRomaneiosConhecimentoTransporteEletronicoPorCidadeEBairro(_dataInicial.DataHora, _dataFinal.DataHora, _situacaoComboBox.ComboBox.ItemSelecionado.Codigo));

            // GroupHeader2 groups by MunicipioTomador, so this order sets the row order inside
            // each city. Any code other than 1 or 2 keeps the order returned by the service.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo) {
                case 1:
                    retorno = retorno.OrderBy(x => x.BairroTomador);
                    break;
                case 2:
                    retorno = retorno.OrderBy(x => x.NumeroRomaneio);
                    break;
            }

            this.DataSource = retorno;

            // Both footer controls follow the same flag, so the "Totais" label never shows without
            // its subreport.
            totais.Visible = _mostrarResumoPorBairro.Valor;
            xrSubreport1.Visible = _mostrarResumoPorBairro.Valor;
            // The subreport receives the same sorted sequence as the main report, even when it is
            // hidden.
            xrSubreport1.ReportSource.DataSource = DataSource;

            return this;
        }

        public string DescricaoDetalhada => "Relação de romaneios de CT-es por período separados por cidade e bairro.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                // Publishes on every assignment, including one that repeats the current value.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns bindingSource1, which is created with it in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions use tenths of a millimetre at 254 dpi. The 2794 by 2159 page is 279.4 mm by
        /// 215.9 mm in landscape, with only a 66-unit bottom margin. The design-time DataSource is
        /// bindingSource1, typed to the DTO, and ObterRelatorio replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.Detail = new DetailBand();
            this.xrTable1 = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell7 = new XRTableCell();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.xrLabel46 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.xrLabel39 = new XRLabel();
            this.xrLabel40 = new XRLabel();
            this.GroupHeader2 = new GroupHeaderBand();
            this.xrLabel1 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.totais = new XRLabel();
            this.xrSubreport1 = new XRSubreport();
            this.bindingSource1 = new BindingSource(this.components);
            ((ISupportInitialize)(this.xrTable1)).BeginInit();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrTable1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 12F);
            this.Detail.HeightF = 57.55952F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Right) 
            | BorderSide.Bottom)));
            this.xrTable1.Dpi = 254F;
            this.xrTable1.Font = new Font("Segoe UI", 10F);
            this.xrTable1.LocationFloat = new PointFloat(0.002076285F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new SizeF(2793.998F, 57.55952F);
            this.xrTable1.StylePriority.UseBorders = false;
            this.xrTable1.StylePriority.UseFont = false;
            this.xrTable1.StylePriority.UsePadding = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell6,
            this.xrTableCell8,
            this.xrTableCell5,
            this.xrTableCell7});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NumeroRomaneio")});
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.TextAlignment = TextAlignment.TopCenter;
            this.xrTableCell1.Weight = 0.8958337240545557D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataSaida", "{0:dd/MM/yyyy}")});
            this.xrTableCell2.Dpi = 254F;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.TextAlignment = TextAlignment.TopCenter;
            this.xrTableCell2.Weight = 0.8771322910823987D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NomeTomador")});
            this.xrTableCell6.Dpi = 254F;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Weight = 4.145501358766991D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "BairroTomador")});
            this.xrTableCell8.Dpi = 254F;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Weight = 3.2111182918841914D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.CanGrow = false;
            this.xrTableCell5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NumeroDocumento")});
            this.xrTableCell5.Dpi = 254F;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.TextAlignment = TextAlignment.TopCenter;
            this.xrTableCell5.Weight = 1.0892440176413138D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Valor", "{0:n2}")});
            this.xrTableCell7.Dpi = 254F;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.TextAlignment = TextAlignment.TopRight;
            this.xrTableCell7.Weight = 0.7811621072124072D;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 66.14584F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel46
            // 
            this.xrLabel46.Borders = ((BorderSide)((BorderSide.Right | BorderSide.Bottom)));
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel46.LocationFloat = new PointFloat(2318.917F, 109.6831F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel46.SizeF = new SizeF(276.6677F, 58.42001F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            this.xrLabel46.Text = "N° Doc.";
            // 
            // xrLabel38
            // 
            this.xrLabel38.BackColor = Color.Gainsboro;
            this.xrLabel38.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Top) 
            | BorderSide.Bottom)));
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel38.LocationFloat = new PointFloat(0F, 37.26308F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(15, 5, 0, 0, 254F);
            this.xrLabel38.SizeF = new SizeF(178.4801F, 72.41998F);
            this.xrLabel38.StylePriority.UseBackColor = false;
            this.xrLabel38.StylePriority.UseBorders = false;
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.StylePriority.UsePadding = false;
            this.xrLabel38.Text = "Cidade:";
            // 
            // xrLabel39
            // 
            this.xrLabel39.Borders = ((BorderSide)(((BorderSide.Left | BorderSide.Right) 
            | BorderSide.Bottom)));
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel39.LocationFloat = new PointFloat(0F, 109.6831F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new SizeF(227.5439F, 58.42001F);
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.StylePriority.UseTextAlignment = false;
            this.xrLabel39.Text = "Número";
            this.xrLabel39.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel40
            // 
            this.xrLabel40.Borders = ((BorderSide)((BorderSide.Right | BorderSide.Bottom)));
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel40.LocationFloat = new PointFloat(227.5439F, 109.6831F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(222.7916F, 58.42001F);
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UseTextAlignment = false;
            this.xrLabel40.Text = "Data";
            this.xrLabel40.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
            this.xrLabel1,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2,
            this.xrLabel38,
            this.xrLabel39,
            this.xrLabel40,
            this.xrLabel46});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.GroupFields.AddRange(new GroupField[] {
            new GroupField("MunicipioTomador", XRColumnSortOrder.Ascending)});
            this.GroupHeader2.HeightF = 168.1032F;
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = ((BorderSide)((BorderSide.Right | BorderSide.Bottom)));
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel1.LocationFloat = new PointFloat(1503.293F, 109.6831F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(815.624F, 58.42003F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.Text = "Bairro tomador";
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = ((BorderSide)((BorderSide.Right | BorderSide.Bottom)));
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel4.LocationFloat = new PointFloat(450.3354F, 109.6831F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(1052.957F, 58.42004F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.Text = "Tomador";
            // 
            // xrLabel3
            // 
            this.xrLabel3.BackColor = Color.Gainsboro;
            this.xrLabel3.Borders = ((BorderSide)(((BorderSide.Top | BorderSide.Right) 
            | BorderSide.Bottom)));
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "MunicipioTomador")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel3.LocationFloat = new PointFloat(178.4801F, 37.26309F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(2615.52F, 72.41999F);
            this.xrLabel3.StylePriority.UseBackColor = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = ((BorderSide)((BorderSide.Right | BorderSide.Bottom)));
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel2.LocationFloat = new PointFloat(2595.585F, 109.6831F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(198.4153F, 58.42001F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Total";
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.totais,
            this.xrSubreport1});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 152.7535F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // totais
            // 
            this.totais.BackColor = Color.Gainsboro;
            this.totais.Borders = BorderSide.All;
            this.totais.Dpi = 254F;
            this.totais.Font = new Font("Segoe UI Semibold", 12F);
            this.totais.LocationFloat = new PointFloat(1980.292F, 35.91351F);
            this.totais.Name = "totais";
            this.totais.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.totais.SizeF = new SizeF(813.708F, 58.42002F);
            this.totais.StylePriority.UseBackColor = false;
            this.totais.StylePriority.UseBorders = false;
            this.totais.StylePriority.UseFont = false;
            this.totais.StylePriority.UseTextAlignment = false;
            this.totais.Text = "Totais";
            this.totais.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrSubreport1
            // 
            this.xrSubreport1.Dpi = 254F;
            this.xrSubreport1.LocationFloat = new PointFloat(0.002079169F, 94.33353F);
            this.xrSubreport1.Name = "xrSubreport1";
            this.xrSubreport1.ReportSource = new Otus.Modulo.Relatorios.Reports.RomaneioCarga.RomaneiosCargaTotalPorBairro();
            this.xrSubreport1.SizeF = new SizeF(2793.999F, 58.42F);
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto);
            // 
            // RomaneiosConhecimentoTransporteEletronicoPorCidadeBairro
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader2,
            this.ReportFooter});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 66);
            this.PageHeight = 2159;
            this.PageWidth = 2794;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.xrTable1)).EndInit();
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
