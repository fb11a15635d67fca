/*
 * A DevExpress report that lists the items bought for one brand (Marca), grouped by company and
 * supplier, with optional serial, grid and batch sub-lists under each item. The constructor builds
 * the filter view models and adds them to Parametros, which the caller fills in before asking for
 * the report. ObterRelatorio then reads those same fields: it rejects an empty brand, shifts
 * columns when the manufacturer code is shown, fetches rows from
 * IMovimentacaoEntradaRelatorioModuleService, sorts them and binds them as DataSource.
 * SubTituloRelatorio and Retrato also read the filter fields, so they reflect whatever values the
 * caller last set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada
{
    /// <summary>
    /// Exposes the filter list, title, subtitle, orientation, favourite flag and report builder
    /// through IRelatorioParametros, and builds its bands in InitializeComponent.
    /// </summary>
    public class ItensCompradosPorMarca : XtraReport, IRelatorioParametros
    {
        #region Construtores

        public ItensCompradosPorMarca()
        {
            InitializeComponent();

            // Created on every path, even when it is not added to Parametros, because
            // ObterRelatorio always reads its Valor. When the user never sees it, Valor stays
            // false.
            _consolidado =
                new BoleanoViewModel(new BoleanoDto
                                     {
                                         Titulo = "Consolidado",
                                         Valor = false
                                     });
            // The "Consolidado" option is offered only when both flags hold. Otherwise the company
            // labels stay hidden and false is sent to the service.
            if (DadosSistema.IsMatrizFilial &&
                DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }

            _pessoa =
                new SelecaoViewModel<PessoaDto>(new SelecaoDto
                                                {
                                                    Titulo = "Pessoa"
                                                },
                                                "PessoaListaView",
                                                true);
            // Parametros keeps insertion order, so the filters are listed in the order of these
            // Add calls.
            Parametros.Add(_pessoa);

            _marca =
                new SelecaoViewModel<MarcaDto>(new SelecaoDto
                                               {
                                                   Titulo = "Marca"
                                               },
                                               "MarcaListaView",
                                               true);
            Parametros.Add(_marca);

            _dataInicial =
                new DataViewModel(new TipoDto
                                  {
                                      Titulo = "Data inicial"
                                  });
            Parametros.Add(_dataInicial);

            _dataFinal =
                new DataViewModel(new TipoDto
                                  {
                                      Titulo = "Data final"
                                  });
            Parametros.Add(_dataFinal);

            // Copies each entry of TiposFiltroData.Dados into a combo option. The Codigo of the
            // selected option is passed unchanged to the service as the date-type filter.
            var opcoesTipoData =
                new List<CodigoDescricaoDto>(TiposFiltroData.Dados.Select(x =>
                                                                          new CodigoDescricaoDto
                                                                          {
                                                                              Codigo = x.Codigo,
                                                                              Descricao = x.Descricao
                                                                          }));
            _tiposFiltroData =
                new ComboBoxViewModel(new ComboBoxDto
                                      {
                                          Titulo = "Tipo de data",
                                          Opcoes = opcoesTipoData
                                      });
            Parametros.Add(_tiposFiltroData);


            // These codes are matched by the switch in ObterRelatorio: 1 sorts by internal code
            // and 3 by manufacturer code. Code 2, like any other value, falls to the default
            // branch and sorts by description.
            var opcoesCombo =
                new List<CodigoDescricaoDto>
                {
                    new CodigoDescricaoDto
                    {
                        Codigo = 1,
                        Descricao = "Código interno"
                    },
                    new CodigoDescricaoDto
                    {
                        Codigo = 2,
                        Descricao = "Descrição"
                    },
                    new CodigoDescricaoDto
                    {
                        Codigo = 3,
                        Descricao = "Código do fabricante"
                    }
                };

            _ordenacoesComboBox =
                new ComboBoxViewModel(new ComboBoxDto
                                      {
                                          Titulo = "Ordenação",
                                          Opcoes = opcoesCombo
                                      });
            Parametros.Add(_ordenacoesComboBox);

            // When true, this turns the page to landscape and widens the columns in
            // ObterRelatorio. Retrato reports the same choice in the opposite sense.
            _exibirCodigoFabricante =
                new BoleanoViewModel(new BoleanoDto
                                     {
                                         Titulo = "Exibir 'Código do fabricante'",
                                         Valor = false
                                     });
            Parametros.Add(_exibirCodigoFabricante);
        }

        #endregion

        #region Atributos

        private readonly SelecaoViewModel<PessoaDto> _pessoa;
        private readonly SelecaoViewModel<MarcaDto> _marca;
        private readonly DataViewModel _dataFinal;
        private readonly BoleanoViewModel _consolidado;
        private readonly DataViewModel _dataInicial;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _tiposFiltroData;
        private readonly BoleanoViewModel _exibirCodigoFabricante;
        private bool _favorito;
        /// <summary>
        /// Filled by the constructor. The caller sets values on these view models, which the
        /// private fields also reference.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        #endregion

        #region Componentes

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel lblTituloCodigoFabricante;
        private XRLabel lblInformacaoCodigoFabricante;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private DetailReportBand detailSeriais;
        private DetailBand Detail1;
        private XRLabel xrLabel15;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel16;
        private FormattingRule seriais;
        private DetailReportBand detailGrade;
        private DetailBand Detail2;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel17;
        private FormattingRule grades;
        private DetailReportBand detailSeriaisGrade;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private FormattingRule gradeSeriais;
        private DetailReportBand detailLote;
        private DetailBand Detail4;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private FormattingRule lotes;
        private DetailReportBand DetailReport1;
        private DetailBand Detail5;
        private XRLabel xrLabel34;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel33;
        private FormattingRule loteSeriais;
        private DetailReportBand DetailReport;
        private DetailBand Detail6;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel35;
        private FormattingRule loteGrades;
        private DetailReportBand DetailReport2;
        private DetailBand Detail7;
        private XRLabel xrLabel43;
        private GroupHeaderBand GroupHeader8;
        private XRLabel xrLabel42;
        private FormattingRule loteGradeSeriais;
        private XRLabel lblInformacaoRazaoSocialEmpresa;
        private XRLabel lblInformacaoDocumentoEmpresa;
        private XRLabel lblTituloEmpresa;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel52;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;

        #endregion

        #region Propriedades

        public string TituloRelatorio => "Itens comprados por marca";

        public string SubTituloRelatorio
        {
            get
            {
                // Both dates use the dd/MM/yyyy format. The supplier part is appended only when a
                // person reference was chosen; otherwise the subtitle ends after the end date.
                var subtitulo =
                    $"Marca: {_marca.DescricaoReferencia}. De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";
                if (!string.IsNullOrEmpty(_pessoa.Referencia))
                {
                    subtitulo +=
                        $" Da pessoa: {_pessoa.DescricaoReferencia}";
                }
                return subtitulo;
            }
        }

        /// <summary>
        /// Kept in step with the Landscape assignment in ObterRelatorio, which uses the same flag.
        /// </summary>
        public bool Retrato => !_exibirCodigoFabricante.Valor;

        public string DescricaoDetalhada
            =>
                "Relação de itens comprados por marca com filtro por período e fornecedor. Os filtros serão ignorados caso não sejam informados.";

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            // Publishes FavoritouRelatorioEvent on every assignment, even when the value is
            // unchanged.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Prepares the layout, loads and sorts the rows, and returns this same instance with
        /// DataSource set. Validation runs first, so a missing brand throws before any layout
        /// change or service call.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            ValidarParametros();

            // The company labels in the group header only make sense when consolidating across
            // companies, so they follow the same flag.
            lblTituloEmpresa.Visible = _consolidado.Valor;
            lblInformacaoDocumentoEmpresa.Visible = _consolidado.Valor;
            lblInformacaoRazaoSocialEmpresa.Visible = _consolidado.Valor;

            // Worked example with the code shown: the description columns grow by 520 (350 + 170),
            // from 691.5624 to 1211.5624. Every column to their right shifts by 870, so Qtd moves
            // from 905.8333 to 1775.8333. With the flag off, both offsets are 0 and the values set
            // in the designer come back.
            var ampliarLayoutCodigoFabricante = _exibirCodigoFabricante.Valor ? 350f + 170f : 0f; //170 ganho de coluna no relatorio
            var ampliarLayoutCodigoInterno = _exibirCodigoFabricante.Valor ? 870f : 0f;
            Landscape = _exibirCodigoFabricante.Valor;

            lblTituloCodigoFabricante.Visible = _exibirCodigoFabricante.Valor;
            lblInformacaoCodigoFabricante.Visible = _exibirCodigoFabricante.Valor;
            // Widths and positions are assigned as absolute values, not added to the current ones.
            // Building the report again with the flag toggled therefore does not pile up offsets.
            xrLabel1.WidthF = 691.5624f + ampliarLayoutCodigoFabricante;
            xrLabel6.WidthF = 691.5624f + ampliarLayoutCodigoFabricante;

            // The supplier name and company name labels are stretched by the full 870 so they span
            // the landscape width.
            xrLabel49.WidthF = 1390.917f + ampliarLayoutCodigoInterno;
            lblInformacaoRazaoSocialEmpresa.WidthF = 1390.917f + ampliarLayoutCodigoInterno;

            // Each header caption (y 144.545) and its detail value (y 0) are moved in pairs so
            // they stay in the same column.
            xrLabel7.LocationFloat = new PointFloat(905.8333f + ampliarLayoutCodigoInterno, 144.545f);
            xrLabel2.LocationFloat = new PointFloat(905.8333f + ampliarLayoutCodigoInterno, 0);

            xrLabel8.LocationFloat = new PointFloat(1133.375f + ampliarLayoutCodigoInterno, 144.545f);
            xrLabel3.LocationFloat = new PointFloat(1133.375f + ampliarLayoutCodigoInterno, 0);

            xrLabel50.LocationFloat = new PointFloat(1334.459f + ampliarLayoutCodigoInterno, 144.545f);
            xrLabel51.LocationFloat = new PointFloat(1334.459f + ampliarLayoutCodigoInterno, 0);

            xrLabel9.LocationFloat = new PointFloat(1655.501f + ampliarLayoutCodigoInterno, 144.545f);
            xrLabel5.LocationFloat = new PointFloat(1655.501f + ampliarLayoutCodigoInterno, 0);

            xrLabel10.LocationFloat = new PointFloat(1872.458f + ampliarLayoutCodigoInterno, 144.545f);
            xrLabel4.LocationFloat = new PointFloat(1872.458f + ampliarLayoutCodigoInterno, 0);


            // The group-footer totals use the same x offsets so they stay under their columns. The
            // quantity total starts at 950.8124, not at 905.8333 like the header, and is narrower.
            xrLabel14.LocationFloat = new PointFloat(950.8124f + ampliarLayoutCodigoInterno, 11.77092f);
            xrLabel52.LocationFloat = new PointFloat(1133.375f + ampliarLayoutCodigoInterno, 11.77076f);
            xrLabel11.LocationFloat = new PointFloat(1334.459f + ampliarLayoutCodigoInterno, 11.77076f);
            xrLabel12.LocationFloat = new PointFloat(1655.501f + ampliarLayoutCodigoInterno, 11.77076f);
            xrLabel13.LocationFloat = new PointFloat(1872.458f + ampliarLayoutCodigoInterno, 11.77076f);

            // Passes the raw filter values; the person reference may be empty when no supplier was
            // picked. The ComboBox selections are read directly, so both combos need a selected
            // item at this point.
            var dados =
                await DadosSistema.GetService().Canal(
                                                      (IMovimentacaoEntradaRelatorioModuleService service) =>
                                                          service.ObterItensCompradosPorMarca(_dataInicial.DataHora,
                                                                                              _dataFinal.DataHora,
                                                                                              _pessoa.Referencia,
                                                                                              _consolidado.Valor,
                                                                                              _tiposFiltroData.ComboBox.ItemSelecionado.Codigo,
                                                                                              _marca.Referencia));

            // GroupHeader1 already sorts by company document, company, supplier document and
            // supplier name. The order chosen here therefore applies only within each supplier
            // group.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    // Converts with ToInt so internal codes sort by number: "9" comes before "10",
                    // where a text sort would put "10" first.
                    DataSource = dados.OrderBy(x => x.CodigoInterno.ToInt());
                    break;
                case 3:
                    DataSource = dados.OrderBy(x => x.CodigoFabricante);
                    break;
                default:
                    DataSource = dados.OrderBy(x => x.Descricao);
                    break;
            }

            return this;
        }

        /// <summary>
        /// The brand is the only required filter. The check uses its description, not its
        /// reference.
        /// </summary>
        private void ValidarParametros()
        {
            if (string.IsNullOrEmpty(_marca.DescricaoReferencia))
            {
                throw new Exception("Selecione uma marca.");
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns bindingSource1, before the base report
        /// cleanup.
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
        /// Sizes are in tenths of a millimetre (Dpi 254), so 2100 × 2970 is an A4 page with zero
        /// margins. The main Detail shows one item per row, GroupHeader1 starts each company and
        /// supplier group, and GroupFooter1 sums quantity, unit price, net unit price, discount and
        /// total for each group. Nested DetailReportBands for Seriais, Grades, Lotes and their
        /// sub-collections start hidden. Each has a formatting rule that makes it visible only when
        /// its collection has Count() &gt; 0, so an item with no serials, grids or batches prints
        /// just its main row. bindingSource1 is typed to ItemMovimentadoDto to supply the field
        /// names for the bindings, and ObterRelatorio replaces the report DataSource with the
        /// sorted rows.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var xrSummary1 = new XRSummary();
            var xrSummary2 = new XRSummary();
            var xrSummary3 = new XRSummary();
            var xrSummary4 = new XRSummary();
            var xrSummary5 = new XRSummary();
            Detail = new DetailBand();
            xrLabel44 = new XRLabel();
            xrLabel51 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            lblTituloCodigoFabricante = new XRLabel();
            lblInformacaoCodigoFabricante = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel45 = new XRLabel();
            xrLabel50 = new XRLabel();
            xrLabel47 = new XRLabel();
            xrLabel48 = new XRLabel();
            xrLabel49 = new XRLabel();
            lblInformacaoRazaoSocialEmpresa = new XRLabel();
            lblInformacaoDocumentoEmpresa = new XRLabel();
            lblTituloEmpresa = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel52 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel14 = new XRLabel();
            detailSeriais = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel15 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel16 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            seriais = new FormattingRule();
            detailGrade = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            GroupHeader3 = new GroupHeaderBand();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel17 = new XRLabel();
            detailSeriaisGrade = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel25 = new XRLabel();
            GroupHeader4 = new GroupHeaderBand();
            xrLabel24 = new XRLabel();
            gradeSeriais = new FormattingRule();
            grades = new FormattingRule();
            detailLote = new DetailReportBand();
            Detail4 = new DetailBand();
            xrLabel32 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel30 = new XRLabel();
            GroupHeader5 = new GroupHeaderBand();
            xrLabel29 = new XRLabel();
            xrLabel28 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel26 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail5 = new DetailBand();
            xrLabel34 = new XRLabel();
            GroupHeader6 = new GroupHeaderBand();
            xrLabel33 = new XRLabel();
            loteSeriais = new FormattingRule();
            DetailReport = new DetailReportBand();
            Detail6 = new DetailBand();
            xrLabel39 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel41 = new XRLabel();
            GroupHeader7 = new GroupHeaderBand();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel35 = new XRLabel();
            DetailReport2 = new DetailReportBand();
            Detail7 = new DetailBand();
            xrLabel43 = new XRLabel();
            GroupHeader8 = new GroupHeaderBand();
            xrLabel42 = new XRLabel();
            loteGradeSeriais = new FormattingRule();
            loteGrades = new FormattingRule();
            lotes = new FormattingRule();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            Detail.Controls.AddRange(new XRControl[] { lblInformacaoCodigoFabricante, xrLabel44, xrLabel51, xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1 });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 10F);
            Detail.HeightF = 58F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;

            xrLabel44.BorderColor = Color.LightGray;
            xrLabel44.Borders = BorderSide.Top;
            xrLabel44.BorderWidth = 2F;
            xrLabel44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CodigoInterno") });
            xrLabel44.Dpi = 254F;
            xrLabel44.LocationFloat = new PointFloat(0.0009689331F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(214.2698F, 58F);
            xrLabel44.StylePriority.UseBorderColor = false;
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseBorderWidth = false;

            xrLabel51.BorderColor = Color.LightGray;
            xrLabel51.Borders = BorderSide.Top;
            xrLabel51.BorderWidth = 2F;
            xrLabel51.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "UnitarioLiquido", "{0:n2}") });
            xrLabel51.Dpi = 254F;
            xrLabel51.LocationFloat = new PointFloat(1334.459F, 0F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new SizeF(321.0424F, 58F);
            xrLabel51.StylePriority.UseBorderColor = false;
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseBorderWidth = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.TextAlignment = TextAlignment.TopRight;

            xrLabel5.BorderColor = Color.LightGray;
            xrLabel5.Borders = BorderSide.Top;
            xrLabel5.BorderWidth = 2F;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto", "{0:n2}") });
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new PointFloat(1655.501F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(216.957F, 58F);
            xrLabel5.StylePriority.UseBorderColor = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseBorderWidth = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.TextAlignment = TextAlignment.TopRight;

            xrLabel4.BorderColor = Color.LightGray;
            xrLabel4.Borders = BorderSide.Top;
            xrLabel4.BorderWidth = 2F;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new PointFloat(1872.458F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(227.542F, 58F);
            xrLabel4.StylePriority.UseBorderColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseBorderWidth = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.TopRight;

            xrLabel3.BorderColor = Color.LightGray;
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.BorderWidth = 2F;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Preco", "{0:n2}") });
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new PointFloat(1133.375F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(201.0837F, 58F);
            xrLabel3.StylePriority.UseBorderColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseBorderWidth = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.TopRight;

            xrLabel2.BorderColor = Color.LightGray;
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.BorderWidth = 2F;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade", "{0:#,0.00##}") });
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new PointFloat(905.8333F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(227.5417F, 58F);
            xrLabel2.StylePriority.UseBorderColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseBorderWidth = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopRight;

            xrLabel1.BorderColor = Color.LightGray;
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.BorderWidth = 2F;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new PointFloat(214.2708F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(691.5624F, 58F);
            xrLabel1.StylePriority.UseBorderColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseBorderWidth = false;

            lblInformacaoCodigoFabricante.BorderColor = Color.LightGray;
            lblInformacaoCodigoFabricante.Borders = BorderSide.Top;
            lblInformacaoCodigoFabricante.BorderWidth = 2F;
            lblInformacaoCodigoFabricante.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CodigoFabricante") });
            lblInformacaoCodigoFabricante.Dpi = 254F;
            lblInformacaoCodigoFabricante.LocationFloat = new PointFloat(1425.833F, 0F);
            lblInformacaoCodigoFabricante.Name = "lblInformacaoCodigoFabricante";
            lblInformacaoCodigoFabricante.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblInformacaoCodigoFabricante.SizeF = new SizeF(350F, 58F);
            lblInformacaoCodigoFabricante.StylePriority.UseBorderColor = false;
            lblInformacaoCodigoFabricante.StylePriority.UseBorders = false;
            lblInformacaoCodigoFabricante.StylePriority.UseBorderWidth = false;
            lblInformacaoCodigoFabricante.Visible = false;

            lblTituloCodigoFabricante.Borders = BorderSide.Bottom;
            lblTituloCodigoFabricante.Dpi = 254F;
            lblTituloCodigoFabricante.LocationFloat = new PointFloat(1425.833F, 144.545F);
            lblTituloCodigoFabricante.Name = "lblTituloCodigoFabricante";
            lblTituloCodigoFabricante.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTituloCodigoFabricante.SizeF = new SizeF(350F, 58.42F);
            lblTituloCodigoFabricante.StylePriority.UseBorders = false;
            lblTituloCodigoFabricante.Text = "Cód. fabricante";
            lblTituloCodigoFabricante.Visible = false;

            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            GroupHeader1.Controls.AddRange(new XRControl[] { lblTituloCodigoFabricante, xrLabel45, xrLabel50, xrLabel47, xrLabel48, xrLabel49, lblInformacaoRazaoSocialEmpresa, lblInformacaoDocumentoEmpresa, lblTituloEmpresa, xrLabel10, xrLabel9, xrLabel8, xrLabel7, xrLabel6 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.GroupFields.AddRange(new GroupField[]
                                              {
                                                  new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending),
                                                  new GroupField("Empresa", XRColumnSortOrder.Ascending),
                                                  new GroupField("CpfCnpjPessoa", XRColumnSortOrder.Ascending),
                                                  new GroupField("NomePessoa", XRColumnSortOrder.Ascending)
                                              });
            GroupHeader1.HeightF = 202.965F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;

            xrLabel45.Borders = BorderSide.Bottom;
            xrLabel45.Dpi = 254F;
            xrLabel45.LocationFloat = new PointFloat(0.0009689331F, 144.545F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(214.2698F, 58.42F);
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.Text = "Código";

            xrLabel50.Borders = BorderSide.Bottom;
            xrLabel50.Dpi = 254F;
            xrLabel50.LocationFloat = new PointFloat(1334.459F, 144.545F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new SizeF(321.0417F, 58.42F);
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.Text = "Unitário líquido";
            xrLabel50.TextAlignment = TextAlignment.TopRight;

            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel47.LocationFloat = new PointFloat(0.0001211166F, 58.42001F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new SizeF(267.2292F, 58.41999F);
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.Text = "Fornecedor:";

            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CpfCnpjPessoa") });
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel48.LocationFloat = new PointFloat(267.2293F, 58.42001F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new SizeF(441.8541F, 58.41999F);
            xrLabel48.StylePriority.UseFont = false;

            xrLabel49.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomePessoa") });
            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel49.LocationFloat = new PointFloat(709.0833F, 58.42001F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new SizeF(1390.917F, 58.42F);
            xrLabel49.StylePriority.UseFont = false;

            lblInformacaoRazaoSocialEmpresa.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa") });
            lblInformacaoRazaoSocialEmpresa.Dpi = 254F;
            lblInformacaoRazaoSocialEmpresa.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblInformacaoRazaoSocialEmpresa.LocationFloat = new PointFloat(709.0833F, 0F);
            lblInformacaoRazaoSocialEmpresa.Name = "lblInformacaoRazaoSocialEmpresa";
            lblInformacaoRazaoSocialEmpresa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblInformacaoRazaoSocialEmpresa.SizeF = new SizeF(1390.917F, 58.42F);
            lblInformacaoRazaoSocialEmpresa.StylePriority.UseFont = false;

            lblInformacaoDocumentoEmpresa.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CnpjEmpresa") });
            lblInformacaoDocumentoEmpresa.Dpi = 254F;
            lblInformacaoDocumentoEmpresa.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblInformacaoDocumentoEmpresa.LocationFloat = new PointFloat(195.7917F, 0F);
            lblInformacaoDocumentoEmpresa.Name = "lblInformacaoDocumentoEmpresa";
            lblInformacaoDocumentoEmpresa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblInformacaoDocumentoEmpresa.SizeF = new SizeF(513.2917F, 58.42F);
            lblInformacaoDocumentoEmpresa.StylePriority.UseFont = false;

            lblTituloEmpresa.Dpi = 254F;
            lblTituloEmpresa.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblTituloEmpresa.LocationFloat = new PointFloat(0F, 0F);
            lblTituloEmpresa.Name = "lblTituloEmpresa";
            lblTituloEmpresa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTituloEmpresa.SizeF = new SizeF(195.7917F, 58.42F);
            lblTituloEmpresa.StylePriority.UseFont = false;
            lblTituloEmpresa.Text = "Empresa:";

            xrLabel10.Borders = BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new PointFloat(1872.458F, 144.545F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(227.5417F, 58.42F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Total";
            xrLabel10.TextAlignment = TextAlignment.TopRight;

            xrLabel9.Borders = BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new PointFloat(1655.501F, 144.545F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(216.957F, 58.42F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Desconto";
            xrLabel9.TextAlignment = TextAlignment.TopRight;

            xrLabel8.Borders = BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new PointFloat(1133.375F, 144.545F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(201.0837F, 58.42F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Unitário";
            xrLabel8.TextAlignment = TextAlignment.TopRight;

            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new PointFloat(905.8333F, 144.545F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(227.5417F, 58.42F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Qtd";
            xrLabel7.TextAlignment = TextAlignment.TopRight;

            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new PointFloat(214.2708F, 144.545F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(691.5624F, 58.42F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.Text = "Descrição";

            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel52, xrLabel11, xrLabel12, xrLabel13, xrLabel14 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupFooter1.HeightF = 70.19092F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;

            xrLabel52.Borders = BorderSide.Top;
            xrLabel52.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Preco") });
            xrLabel52.Dpi = 254F;
            xrLabel52.LocationFloat = new PointFloat(1133.375F, 11.77076F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new SizeF(201.0837F, 58.42F);
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel52.Summary = xrSummary1;
            xrLabel52.TextAlignment = TextAlignment.TopRight;

            xrLabel11.Borders = BorderSide.Top;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "UnitarioLiquido") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new PointFloat(1334.459F, 11.77076F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(321.042F, 58.42001F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel11.Summary = xrSummary2;
            xrLabel11.TextAlignment = TextAlignment.TopRight;

            xrLabel12.Borders = BorderSide.Top;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new PointFloat(1655.501F, 11.77076F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(216.957F, 58.42001F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel12.Summary = xrSummary3;
            xrLabel12.TextAlignment = TextAlignment.TopRight;

            xrLabel13.Borders = BorderSide.Top;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new PointFloat(1872.458F, 11.77076F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(227.542F, 58.42001F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Group;
            xrLabel13.Summary = xrSummary4;
            xrLabel13.TextAlignment = TextAlignment.TopRight;

            xrLabel14.Borders = BorderSide.Top;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new PointFloat(950.8124F, 11.77092F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(182.5627F, 58.41999F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:n2}";
            xrSummary5.Running = SummaryRunning.Group;
            xrLabel14.Summary = xrSummary5;
            xrLabel14.TextAlignment = TextAlignment.TopRight;

            detailSeriais.Bands.AddRange(new Band[] { Detail1, GroupHeader2 });
            detailSeriais.DataMember = "Seriais";
            detailSeriais.DataSource = bindingSource1;
            detailSeriais.Dpi = 254F;
            detailSeriais.FormattingRules.Add(seriais);
            detailSeriais.Level = 0;
            detailSeriais.Name = "detailSeriais";
            detailSeriais.Visible = false;

            Detail1.Controls.AddRange(new XRControl[] { xrLabel15 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 55F;
            Detail1.KeepTogether = true;
            Detail1.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
            Detail1.Name = "Detail1";

            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Seriais.Serial") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Segoe UI", 10F);
            xrLabel15.LocationFloat = new PointFloat(105.8333F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(1994.167F, 55F);
            xrLabel15.StylePriority.UseFont = false;

            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel16 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader2.HeightF = 58.42F;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.StylePriority.UseFont = false;

            xrLabel16.BorderColor = Color.LightGray;
            xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel16.Borders = BorderSide.Top;
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new PointFloat(105.8333F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(1994.167F, 58.42F);
            xrLabel16.StylePriority.UseBorderColor = false;
            xrLabel16.StylePriority.UseBorderDashStyle = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.Text = "Seriais comprados";

            bindingSource1.DataSource = typeof(ItemMovimentadoDto);

            seriais.Condition = "[Seriais][].Count() > 0";
            seriais.Formatting.Visible = DefaultBoolean.True;
            seriais.Name = "seriais";

            detailGrade.Bands.AddRange(new Band[] { Detail2, GroupHeader3, detailSeriaisGrade });
            detailGrade.DataMember = "Grades";
            detailGrade.DataSource = bindingSource1;
            detailGrade.Dpi = 254F;
            detailGrade.FormattingRules.Add(grades);
            detailGrade.Level = 1;
            detailGrade.Name = "detailGrade";
            detailGrade.Visible = false;

            Detail2.Controls.AddRange(new XRControl[] { xrLabel20, xrLabel19, xrLabel18 });
            Detail2.Dpi = 254F;
            Detail2.Font = new Font("Segoe UI", 10F);
            Detail2.HeightF = 55F;
            Detail2.KeepTogether = true;
            Detail2.Name = "Detail2";
            Detail2.StylePriority.UseFont = false;

            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Quantidade", "{0:n2}") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new PointFloat(1705.833F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(394.1667F, 55F);
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;

            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Coluna") });
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new PointFloat(905.8333F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(800F, 55F);

            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Linha") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new PointFloat(105.8333F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(800F, 55F);

            GroupHeader3.Controls.AddRange(new XRControl[] { xrLabel23, xrLabel22, xrLabel21, xrLabel17 });
            GroupHeader3.Dpi = 254F;
            GroupHeader3.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader3.HeightF = 116.84F;
            GroupHeader3.KeepTogether = true;
            GroupHeader3.Name = "GroupHeader3";
            GroupHeader3.StylePriority.UseFont = false;

            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new PointFloat(1872.458F, 58.41997F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(227.5417F, 58.41999F);
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "Quantidade";
            xrLabel23.TextAlignment = TextAlignment.TopRight;

            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new PointFloat(905.8333F, 58.41996F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(367.7709F, 58.42F);
            xrLabel22.Text = "Coluna";

            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new PointFloat(105.8333F, 58.41996F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(367.7709F, 58.42F);
            xrLabel21.Text = "Linha";

            xrLabel17.BorderColor = Color.LightGray;
            xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel17.Borders = BorderSide.Top;
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new PointFloat(105.8333F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(1994.167F, 58.42F);
            xrLabel17.StylePriority.UseBorderColor = false;
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.Text = "Grades compradas";

            detailSeriaisGrade.Bands.AddRange(new Band[] { Detail3, GroupHeader4 });
            detailSeriaisGrade.DataMember = "Grades.Seriais";
            detailSeriaisGrade.DataSource = bindingSource1;
            detailSeriaisGrade.Dpi = 254F;
            detailSeriaisGrade.FormattingRules.Add(gradeSeriais);
            detailSeriaisGrade.Level = 0;
            detailSeriaisGrade.Name = "detailSeriaisGrade";
            detailSeriaisGrade.Visible = false;

            Detail3.Controls.AddRange(new XRControl[] { xrLabel25 });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 55F;
            Detail3.KeepTogether = true;
            Detail3.Name = "Detail3";

            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Seriais.Serial") });
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 10F);
            xrLabel25.LocationFloat = new PointFloat(214.2708F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(1885.729F, 55F);
            xrLabel25.StylePriority.UseFont = false;

            GroupHeader4.Controls.AddRange(new XRControl[] { xrLabel24 });
            GroupHeader4.Dpi = 254F;
            GroupHeader4.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader4.HeightF = 58.41999F;
            GroupHeader4.KeepTogether = true;
            GroupHeader4.Name = "GroupHeader4";
            GroupHeader4.StylePriority.UseFont = false;

            xrLabel24.BorderColor = Color.LightGray;
            xrLabel24.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel24.Borders = BorderSide.Top;
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new PointFloat(214.2708F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(1885.729F, 58.41999F);
            xrLabel24.StylePriority.UseBorderColor = false;
            xrLabel24.StylePriority.UseBorderDashStyle = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.Text = "Seriais de grade comprados";

            gradeSeriais.Condition = "[Seriais][].Count() > 0";
            gradeSeriais.DataMember = "Grades";
            gradeSeriais.Formatting.Visible = DefaultBoolean.True;
            gradeSeriais.Name = "gradeSeriais";

            grades.Condition = "[Grades][].Count() > 0";
            grades.Formatting.Visible = DefaultBoolean.True;
            grades.Name = "grades";

            detailLote.Bands.AddRange(new Band[] { Detail4, GroupHeader5, DetailReport1, DetailReport });
            detailLote.DataMember = "Lotes";
            detailLote.DataSource = bindingSource1;
            detailLote.Dpi = 254F;
            detailLote.FormattingRules.Add(lotes);
            detailLote.Level = 2;
            detailLote.Name = "detailLote";
            detailLote.Visible = false;

            Detail4.Controls.AddRange(new XRControl[] { xrLabel32, xrLabel31, xrLabel30 });
            Detail4.Dpi = 254F;
            Detail4.Font = new Font("Segoe UI", 10F);
            Detail4.HeightF = 55F;
            Detail4.KeepTogether = true;
            Detail4.Name = "Detail4";
            Detail4.StylePriority.UseFont = false;

            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Quantidade", "{0:n2}") });
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new PointFloat(1846F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(254F, 55F);
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = TextAlignment.TopRight;

            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Validade", "{0:dd/MM/yyyy}") });
            xrLabel31.Dpi = 254F;
            xrLabel31.LocationFloat = new PointFloat(867.0421F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(291.0417F, 55F);

            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Lote") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new PointFloat(105.8333F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(761.2087F, 55F);

            GroupHeader5.Controls.AddRange(new XRControl[] { xrLabel29, xrLabel28, xrLabel27, xrLabel26 });
            GroupHeader5.Dpi = 254F;
            GroupHeader5.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader5.HeightF = 116.84F;
            GroupHeader5.KeepTogether = true;
            GroupHeader5.Name = "GroupHeader5";
            GroupHeader5.StylePriority.UseFont = false;

            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new PointFloat(1846F, 58.42F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(254F, 58.42F);
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "Quantidade";
            xrLabel29.TextAlignment = TextAlignment.TopRight;

            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new PointFloat(862.5F, 58.41988F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(243.4166F, 58.42001F);
            xrLabel28.Text = "Data validade";

            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new PointFloat(105.8333F, 58.42F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(367.7709F, 58.42F);
            xrLabel27.Text = "Lote";

            xrLabel26.BorderColor = Color.LightGray;
            xrLabel26.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel26.Borders = BorderSide.Top;
            xrLabel26.Dpi = 254F;
            xrLabel26.LocationFloat = new PointFloat(105.8333F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(1994.167F, 58.42F);
            xrLabel26.StylePriority.UseBorderColor = false;
            xrLabel26.StylePriority.UseBorderDashStyle = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.Text = "Lotes comprados";

            DetailReport1.Bands.AddRange(new Band[] { Detail5, GroupHeader6 });
            DetailReport1.DataMember = "Lotes.Seriais";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 254F;
            DetailReport1.FormattingRules.Add(loteSeriais);
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";
            DetailReport1.Visible = false;

            Detail5.Controls.AddRange(new XRControl[] { xrLabel34 });
            Detail5.Dpi = 254F;
            Detail5.HeightF = 55F;
            Detail5.KeepTogether = true;
            Detail5.Name = "Detail5";

            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Seriais.Serial") });
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Segoe UI", 10F);
            xrLabel34.LocationFloat = new PointFloat(214.2708F, 0F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(1885.729F, 55F);
            xrLabel34.StylePriority.UseFont = false;

            GroupHeader6.Controls.AddRange(new XRControl[] { xrLabel33 });
            GroupHeader6.Dpi = 254F;
            GroupHeader6.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader6.HeightF = 58.41999F;
            GroupHeader6.KeepTogether = true;
            GroupHeader6.Name = "GroupHeader6";
            GroupHeader6.StylePriority.UseFont = false;

            xrLabel33.BorderColor = Color.LightGray;
            xrLabel33.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel33.Borders = BorderSide.Top;
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new PointFloat(214.2708F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(1885.729F, 58.41999F);
            xrLabel33.StylePriority.UseBorderColor = false;
            xrLabel33.StylePriority.UseBorderDashStyle = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.Text = "Seriais do lote comprados";

            loteSeriais.Condition = "[Seriais][].Count() > 0";
            loteSeriais.DataMember = "Lotes";
            loteSeriais.Formatting.Visible = DefaultBoolean.True;
            loteSeriais.Name = "loteSeriais";

            DetailReport.Bands.AddRange(new Band[] { Detail6, GroupHeader7, DetailReport2 });
            DetailReport.DataMember = "Lotes.Grades";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.FormattingRules.Add(loteGrades);
            DetailReport.Level = 1;
            DetailReport.Name = "DetailReport";
            DetailReport.Visible = false;

            Detail6.Controls.AddRange(new XRControl[] { xrLabel39, xrLabel40, xrLabel41 });
            Detail6.Dpi = 254F;
            Detail6.Font = new Font("Segoe UI", 10F);
            Detail6.HeightF = 55F;
            Detail6.KeepTogether = true;
            Detail6.Name = "Detail6";
            Detail6.StylePriority.UseFont = false;

            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Linha") });
            xrLabel39.Dpi = 254F;
            xrLabel39.LocationFloat = new PointFloat(214.2708F, 0F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(736.5417F, 55F);

            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Coluna") });
            xrLabel40.Dpi = 254F;
            xrLabel40.LocationFloat = new PointFloat(950.8124F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(755.0208F, 55F);

            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Quantidade", "{0:n2}") });
            xrLabel41.Dpi = 254F;
            xrLabel41.LocationFloat = new PointFloat(1705.833F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(394.1667F, 55F);
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.TopRight;

            GroupHeader7.Controls.AddRange(new XRControl[] { xrLabel36, xrLabel37, xrLabel38, xrLabel35 });
            GroupHeader7.Dpi = 254F;
            GroupHeader7.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader7.HeightF = 116.84F;
            GroupHeader7.KeepTogether = true;
            GroupHeader7.Name = "GroupHeader7";
            GroupHeader7.StylePriority.UseFont = false;

            xrLabel36.Dpi = 254F;
            xrLabel36.LocationFloat = new PointFloat(214.2708F, 58.41999F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(367.7709F, 58.42F);
            xrLabel36.Text = "Linha";

            xrLabel37.Dpi = 254F;
            xrLabel37.LocationFloat = new PointFloat(950.8124F, 58.41999F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(367.7709F, 58.42F);
            xrLabel37.Text = "Coluna";

            xrLabel38.Dpi = 254F;
            xrLabel38.LocationFloat = new PointFloat(1872.458F, 58.42F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(227.5417F, 58.41999F);
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Quantidade";
            xrLabel38.TextAlignment = TextAlignment.TopRight;

            xrLabel35.BorderColor = Color.LightGray;
            xrLabel35.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel35.Borders = BorderSide.Top;
            xrLabel35.Dpi = 254F;
            xrLabel35.LocationFloat = new PointFloat(214.2708F, 0F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(1885.729F, 58.41999F);
            xrLabel35.StylePriority.UseBorderColor = false;
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.Text = "Grades do lote comprados";

            DetailReport2.Bands.AddRange(new Band[] { Detail7, GroupHeader8 });
            DetailReport2.DataMember = "Lotes.Grades.Seriais";
            DetailReport2.DataSource = bindingSource1;
            DetailReport2.Dpi = 254F;
            DetailReport2.FormattingRules.Add(loteGradeSeriais);
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            DetailReport2.Visible = false;

            Detail7.Controls.AddRange(new XRControl[] { xrLabel43 });
            Detail7.Dpi = 254F;
            Detail7.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            Detail7.HeightF = 55F;
            Detail7.KeepTogether = true;
            Detail7.Name = "Detail7";
            Detail7.StylePriority.UseFont = false;

            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Seriais.Serial") });
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new Font("Segoe UI", 10F);
            xrLabel43.LocationFloat = new PointFloat(359.7917F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(1740.208F, 55F);
            xrLabel43.StylePriority.UseFont = false;

            GroupHeader8.Controls.AddRange(new XRControl[] { xrLabel42 });
            GroupHeader8.Dpi = 254F;
            GroupHeader8.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            GroupHeader8.HeightF = 58.41999F;
            GroupHeader8.KeepTogether = true;
            GroupHeader8.Name = "GroupHeader8";
            GroupHeader8.StylePriority.UseFont = false;

            xrLabel42.BorderColor = Color.LightGray;
            xrLabel42.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel42.Borders = BorderSide.Top;
            xrLabel42.Dpi = 254F;
            xrLabel42.LocationFloat = new PointFloat(359.7917F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(1740.208F, 58.41999F);
            xrLabel42.StylePriority.UseBorderColor = false;
            xrLabel42.StylePriority.UseBorderDashStyle = false;
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.Text = "Seriais de grade comprados";

            loteGradeSeriais.Condition = "[Seriais][].Count() > 0";
            loteGradeSeriais.DataMember = "Lotes.Grades";
            loteGradeSeriais.Formatting.Visible = DefaultBoolean.True;
            loteGradeSeriais.Name = "loteGradeSeriais";

            loteGrades.Condition = "[Grades][].Count() > 0";
            loteGrades.DataMember = "Lotes";
            loteGrades.Formatting.Visible = DefaultBoolean.True;
            loteGrades.Name = "loteGrades";

            lotes.Condition = "[Lotes][].Count() > 0";
            lotes.Formatting.Visible = DefaultBoolean.True;
            lotes.Name = "lotes";

            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1, detailSeriais, detailGrade, detailLote });
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] { seriais, grades, gradeSeriais, lotes, loteSeriais, loteGrades, loteGradeSeriais });
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
