/*
 * Builds a DevExpress report of sold items grouped by company and by person, with quantity and
 * value sums per person in the group footer and in the report footer. The constructor fills
 * Parametros with the filters the user picks: dates, person, movement origin, movement situation,
 * operation nature and ordering. ObterRelatorio reads those same selections, fetches the items
 * from the sales report service, orders them and sets them as DataSource before returning the
 * report. SubTituloRelatorio also reads the selected combo items, so it relies on those selections
 * existing. InitializeComponent lays out the bands and binds their labels to ItemVendidoDto
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class ItensVendidosTotalizadosPorPessoa : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        #region Atributos

        /// <summary>
        /// Upper bound of the period; its DataHora is sent to the service and printed in the
        /// subtitle.
        /// </summary>
        private readonly DataViewModel _dataFinal;
        private readonly DataViewModel _dataInicial;
        /// <summary>
        /// Person filter; its Referencia is passed as is to the service call.
        /// </summary>
        private readonly SelecaoViewModel<PessoaDto> _pessoa;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _origensMovimentacoes;
        private readonly ComboBoxViewModel _situacoesMovimentacoes;
        private readonly ComboBoxViewModel _naturezaOperacao;
        /// <summary>
        /// Backing field for Favorito; the getter only reads it.
        /// </summary>
        private bool _favorito;

        /// <summary>
        /// Designer container that owns bindingSource1; Dispose releases it.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel1;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private FormattingRule seriais;
        private FormattingRule grades;
        private FormattingRule gradeSeriais;
        private FormattingRule lotes;
        private FormattingRule loteSeriais;
        private FormattingRule loteGrades;
        private FormattingRule loteGradeSeriais;
        private FormattingRule componentes;
        private FormattingRule abastecimentos;
        private XRLabel xrLabel63;
        private XRLabel xrLabel64;
        private XRLabel xrLabel66;
        private XRLabel xrLabel11;
        private XRLabel xrLabel5;
        private XRLabel xrLabel3;
        private XRLabel xrLabel13;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel14;
        private XRLabel xrLabel12;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;

        #endregion

        #region Propriedades

        /// <summary>
        /// Filled by the constructor in the order the filters should appear: start date, end date,
        /// person, origin, situation, nature, ordering.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        #endregion

        #region Construtores

        public ItensVendidosTotalizadosPorPessoa()
        {
            // Must run before the parameters are built so the bands and the design-time DataSource
            // exist; ObterRelatorio later replaces that DataSource.
            InitializeComponent();

            #region Inicializando Parâmetro DataInicial

            _dataInicial = new DataViewModel(new TipoDto()
            {
                Titulo = "Data inicial",
            });

            Parametros.Add(_dataInicial);

            #endregion

            #region Inicializando Parâmetro DataFinal

            _dataFinal = new DataViewModel(new TipoDto()
            {
                Titulo = "Data final",
            });

            Parametros.Add(_dataFinal);

            #endregion

            #region Inicializando Parâmetro Pessoa

            this._pessoa = new SelecaoViewModel<PessoaDto>(new SelecaoDto
            {
                Titulo = "Pessoa",
            }, "PessoaListaView", true);

            this.Parametros.Add(this._pessoa);

            #endregion

            #region Inicializando Parâmetro Origem das movimentações

            // Keeps only the origins, for the current system type and MEI flag, that implement
            // IOrigemSaida or IOrigemDocumentoFiscalSaida, and copies each one's code and
            // description into a combo option.
            var origens = OrigensPesquisaMovimentacao.Dados.ObterPorSistema(DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI)
                .Where(x => x is IOrigemSaida || x is IOrigemDocumentoFiscalSaida)
                .Select(origem => new CodigoDescricaoDto
                {
                    Codigo = origem.Codigo,
                    Descricao = origem.Descricao
                }).ToList();

            this._origensMovimentacoes = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Origem das movimentações",
                Opcoes = origens
            }, "");

            this.Parametros.Add(this._origensMovimentacoes);

            #endregion

            #region Inicializando Parâmetro Situações das movimentações

            var situacoes = SituacoesMovimentacao.Dados;
            var situacoesDto = new List<CodigoDescricaoDto>();

            // Copies every movement situation into a plain code/description option for the combo.
            foreach (var situacao in situacoes)
            {
                var situacao1 = new CodigoDescricaoDto { Codigo = situacao.Codigo, Descricao = situacao.Descricao };
                situacoesDto.Add(situacao1);
            }

            this._situacoesMovimentacoes = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação das movimentações",
                Opcoes = situacoesDto
            }, "");

            this.Parametros.Add(_situacoesMovimentacoes);

            #endregion

            #region Inicializando Parâmetro Naturezas de Operação das Saída

            var naturezasSaida = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    // The "Todas" option goes first with code 0; when picked, ObterRelatorio
                    // passes 0 as the nature code.
                    Codigo = 0,
                    Descricao = "Todas",
                }
            };

            // Task.Result blocks the constructor until the service answers; a failed call surfaces
            // here as an AggregateException and the report is not created.
            var todasNaturezas = DadosSistema.GetService().Canal<INaturezaOperacaoModuleService, Task<IEnumerable<NaturezaOperacaoDto>>>(x => x.Obter()).Result;


            // Only natures flagged IsSaida are added, with their code converted through ToInt.
            naturezasSaida.AddRange(todasNaturezas.Where(x => x.IsSaida).Select(x => new CodigoDescricaoDto
            {
                Codigo = x.Codigo.ToInt(),
                Descricao = x.Descricao,
            }));

            this._naturezaOperacao = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Natureza da operação",
                Opcoes = naturezasSaida
            }, "");

            this.Parametros.Add(_naturezaOperacao);

            #endregion

            #region Inicializando Parâmetro OrderBy

            List<CodigoDescricaoDto> ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    // ObterRelatorio compares against code 1 only; any other selected code sorts
                    // by description.
                    Codigo = 1,
                    Descricao = "Código interno",
                },
                new CodigoDescricaoDto
                {
                    Codigo = 2,
                    Descricao = "Descrição",
                }
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = ordenacoes,
            }, "");

            Parametros.Add(_ordenacoesComboBox);

            #endregion
        }

        #endregion

        #region Titulo e Sub Titulo do relatorio

        public string TituloRelatorio
        {
            get { return "Itens totalizados e agrupados por pessoa"; }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // Uses the selected origin and situation descriptions; the dates are formatted
                // without a time part.
                return
                    $"Filtrado por origem: {_origensMovimentacoes.ComboBox.ItemSelecionado.Descricao}. " +
                    $"Com a situação: {_situacoesMovimentacoes.ComboBox.ItemSelecionado.Descricao}. " +
                    $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}";
            }
        }

        public bool Retrato
        {
            // Portrait matches the A4 page set in InitializeComponent (2100 wide, 2970 high, in
            // tenths of a millimetre).
            get { return true; }
        }

        public string DescricaoDetalhada
        {
            get
            {
                return "Relação de itens totalizados e agrupados por pessoa, com filtro por origem, situação, natureza da operação e período.";
            }
        }

        #endregion

        public bool Favorito
        {
            get => _favorito;

            // Every assignment publishes FavoritouRelatorioEvent with this report and the new
            // value, even when the value is unchanged.
            set
            {
                _favorito = value;

                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        #region Metodo ObterRelatorio

        public async Task<XtraReport> ObterRelatorio()
        {
             // Sends the period, a fixed true, the selected situation and origin items, the nature
             // code and the person reference in the service's parameter order.
             var itens = await DadosSistema.GetService()
                .Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<ItemVendidoDto>>>(service => 
                    service.ObterItensVendidosTotalizadosPorPessoa
                    (
                        this._dataInicial.DataHora, 
                        this._dataFinal.DataHora,
                        true,
                        this._situacoesMovimentacoes.ComboBox.ItemSelecionado,
                        this._origensMovimentacoes.ComboBox.ItemSelecionado,
                        this._naturezaOperacao.ComboBox.ItemSelecionado.Codigo,
                        this._pessoa.Referencia)
                );

            // Code 1 sorts by CodigoInterno converted to int, so codes "2" and "10" come out 2
            // then 10; sorting the strings would put "10" first. Any other code sorts by
            // Descricao. The band's group fields still group rows by company and person.
            this.DataSource = this._ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1
                ? itens.OrderBy(x => x.CodigoInterno.ToInt())
                : itens.OrderBy(x => x.Descricao);

            // Returns the same instance with its DataSource replaced, so the caller can preview or
            // export it directly.
            return this;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets XtraReport
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Positions are in tenths of a millimetre at 254 dpi, and each header caption shares its x
        /// and width with the detail column below it; for example Qtd and Quantidade both sit at
        /// 1394.566 with width 185.2084. The group header groups by CnpjEmpresa, Empresa and
        /// CpfCnpjPessoa ascending and repeats on every page. Group-footer summaries reset per
        /// group. The report footer summaries run per page. The typed binding source gives the
        /// designer the ItemVendidoDto field list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel66 = new XRLabel();
            this.xrLabel63 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel64 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.bindingSource1 = new BindingSource(this.components);
            this.seriais = new FormattingRule();
            this.gradeSeriais = new FormattingRule();
            this.grades = new FormattingRule();
            this.loteSeriais = new FormattingRule();
            this.loteGradeSeriais = new FormattingRule();
            this.loteGrades = new FormattingRule();
            this.lotes = new FormattingRule();
            this.componentes = new FormattingRule();
            this.abastecimentos = new FormattingRule();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel14 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrLabel16 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel9,
            this.xrLabel8,
            this.xrLabel11,
            this.xrLabel66,
            this.xrLabel63,
            this.xrLabel1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 58F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BorderColor = Color.LightGray;
            this.xrLabel9.Borders = BorderSide.None;
            this.xrLabel9.BorderWidth = 2F;
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total", "{0:#,0.00}")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new PointFloat(1841.713F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(258.2875F, 57.99999F);
            this.xrLabel9.StylePriority.UseBorderColor = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseBorderWidth = false;
            this.xrLabel9.StylePriority.UsePadding = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel8
            // 
            this.xrLabel8.BorderColor = Color.LightGray;
            this.xrLabel8.Borders = BorderSide.None;
            this.xrLabel8.BorderWidth = 2F;
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Preco", "{0:#,0.00}")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new PointFloat(1579.775F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(261.9375F, 57.99999F);
            this.xrLabel8.StylePriority.UseBorderColor = false;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseBorderWidth = false;
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BorderColor = Color.LightGray;
            this.xrLabel11.Borders = BorderSide.None;
            this.xrLabel11.BorderWidth = 2F;
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CodigoBarras")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new PointFloat(202.4838F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(274.9688F, 58F);
            this.xrLabel11.StylePriority.UseBorderColor = false;
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel66
            // 
            this.xrLabel66.BorderColor = Color.LightGray;
            this.xrLabel66.Borders = BorderSide.None;
            this.xrLabel66.BorderWidth = 2F;
            this.xrLabel66.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:#,0.00##}")});
            this.xrLabel66.Dpi = 254F;
            this.xrLabel66.LocationFloat = new PointFloat(1394.566F, 0F);
            this.xrLabel66.Name = "xrLabel66";
            this.xrLabel66.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel66.SizeF = new SizeF(185.2084F, 57.99999F);
            this.xrLabel66.StylePriority.UseBorderColor = false;
            this.xrLabel66.StylePriority.UseBorders = false;
            this.xrLabel66.StylePriority.UseBorderWidth = false;
            this.xrLabel66.StylePriority.UsePadding = false;
            this.xrLabel66.StylePriority.UseTextAlignment = false;
            this.xrLabel66.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel63
            // 
            this.xrLabel63.BorderColor = Color.LightGray;
            this.xrLabel63.Borders = BorderSide.None;
            this.xrLabel63.BorderWidth = 2F;
            this.xrLabel63.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CodigoInterno")});
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel63.SizeF = new SizeF(202.4838F, 58F);
            this.xrLabel63.StylePriority.UseBorderColor = false;
            this.xrLabel63.StylePriority.UseBorders = false;
            this.xrLabel63.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderColor = Color.LightGray;
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.BorderWidth = 2F;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new PointFloat(477.4526F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(917.1138F, 58F);
            this.xrLabel1.StylePriority.UseBorderColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.BackColor = Color.Gainsboro;
            this.xrLabel13.BorderColor = Color.LightGray;
            this.xrLabel13.Borders = BorderSide.None;
            this.xrLabel13.BorderWidth = 2F;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NomePessoa")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new PointFloat(560.9172F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(1539.083F, 58.41998F);
            this.xrLabel13.StylePriority.UseBackColor = false;
            this.xrLabel13.StylePriority.UseBorderColor = false;
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseBorderWidth = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.TextAlignment = TextAlignment.TopLeft;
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
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel4,
            this.xrLabel2,
            this.xrLabel10,
            this.xrLabel5,
            this.xrLabel3,
            this.xrLabel64,
            this.xrLabel7,
            this.xrLabel6,
            this.xrLabel13});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI", 12F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending),
            new GroupField("Empresa", XRColumnSortOrder.Ascending),
            new GroupField("CpfCnpjPessoa", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 146.7708F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel4.Borders = BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new PointFloat(1841.713F, 88.35079F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(258.2875F, 58.42001F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Total";
            this.xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel2.Borders = BorderSide.Bottom;
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new PointFloat(1579.775F, 88.35079F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(261.9376F, 58.42001F);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Preço médio";
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BackColor = Color.Gainsboro;
            this.xrLabel10.BorderColor = Color.LightGray;
            this.xrLabel10.Borders = BorderSide.None;
            this.xrLabel10.BorderWidth = 2F;
            this.xrLabel10.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CpfCnpjPessoa")});
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.LocationFloat = new PointFloat(153.4589F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(407.4583F, 58.41998F);
            this.xrLabel10.StylePriority.UseBackColor = false;
            this.xrLabel10.StylePriority.UseBorderColor = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseBorderWidth = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BackColor = Color.Gainsboro;
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(153.4589F, 58.41998F);
            this.xrLabel5.StylePriority.UseBackColor = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Pessoa:";
            this.xrLabel5.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel3.Borders = BorderSide.Bottom;
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new PointFloat(202.4838F, 88.3508F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(274.9688F, 58.42001F);
            this.xrLabel3.StylePriority.UseBorderDashStyle = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.Text = "Barras";
            // 
            // xrLabel64
            // 
            this.xrLabel64.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel64.Borders = BorderSide.Bottom;
            this.xrLabel64.Dpi = 254F;
            this.xrLabel64.LocationFloat = new PointFloat(0F, 88.35079F);
            this.xrLabel64.Name = "xrLabel64";
            this.xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel64.SizeF = new SizeF(202.4838F, 58.42002F);
            this.xrLabel64.StylePriority.UseBorderDashStyle = false;
            this.xrLabel64.StylePriority.UseBorders = false;
            this.xrLabel64.Text = "Código";
            // 
            // xrLabel7
            // 
            this.xrLabel7.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new PointFloat(1394.566F, 88.3508F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(185.2084F, 58.42001F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Qtd";
            this.xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel6.Borders = BorderSide.Bottom;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new PointFloat(477.4526F, 88.3508F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(917.1138F, 58.42001F);
            this.xrLabel6.StylePriority.UseBorderDashStyle = false;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.Text = "Descrição";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ItemVendidoDto);
            // 
            // seriais
            // 
            this.seriais.Condition = "[Seriais][].Count() > 0";
            this.seriais.Formatting.Visible = DefaultBoolean.True;
            this.seriais.Name = "seriais";
            // 
            // gradeSeriais
            // 
            this.gradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.gradeSeriais.DataMember = "Grades";
            this.gradeSeriais.Formatting.Visible = DefaultBoolean.True;
            this.gradeSeriais.Name = "gradeSeriais";
            // 
            // grades
            // 
            this.grades.Condition = "[Grades][].Count() > 0";
            this.grades.Formatting.Visible = DefaultBoolean.True;
            this.grades.Name = "grades";
            // 
            // loteSeriais
            // 
            this.loteSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteSeriais.DataMember = "Lotes";
            this.loteSeriais.Formatting.Visible = DefaultBoolean.True;
            this.loteSeriais.Name = "loteSeriais";
            // 
            // loteGradeSeriais
            // 
            this.loteGradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteGradeSeriais.DataMember = "Lotes.Grades";
            this.loteGradeSeriais.Formatting.Visible = DefaultBoolean.True;
            this.loteGradeSeriais.Name = "loteGradeSeriais";
            // 
            // loteGrades
            // 
            this.loteGrades.Condition = "[Grades][].Count() > 0";
            this.loteGrades.DataMember = "Lotes";
            this.loteGrades.Formatting.Visible = DefaultBoolean.True;
            this.loteGrades.Name = "loteGrades";
            // 
            // lotes
            // 
            this.lotes.Condition = "[Lotes][].Count() > 0";
            this.lotes.Formatting.Visible = DefaultBoolean.True;
            this.lotes.Name = "lotes";
            // 
            // componentes
            // 
            this.componentes.Condition = "[Componentes][].Count() > 0";
            this.componentes.Formatting.Visible = DefaultBoolean.True;
            this.componentes.Name = "componentes";
            // 
            // abastecimentos
            // 
            this.abastecimentos.Condition = "[Abastecimentos][].Count() > 0";
            this.abastecimentos.Formatting.Visible = DefaultBoolean.True;
            this.abastecimentos.Name = "abastecimentos";
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel14,
            this.xrLabel12});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GroupFooter1.HeightF = 105.8333F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel14
            // 
            this.xrLabel14.BorderColor = Color.LightGray;
            this.xrLabel14.Borders = BorderSide.None;
            this.xrLabel14.BorderWidth = 2F;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.LocationFloat = new PointFloat(1841.713F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(258.2875F, 57.99999F);
            this.xrLabel14.StylePriority.UseBorderColor = false;
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseBorderWidth = false;
            this.xrLabel14.StylePriority.UsePadding = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:#,0.00}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel14.Summary = xrSummary1;
            this.xrLabel14.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BorderColor = Color.LightGray;
            this.xrLabel12.Borders = BorderSide.None;
            this.xrLabel12.BorderWidth = 2F;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.LocationFloat = new PointFloat(1394.566F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(185.2084F, 57.99999F);
            this.xrLabel12.StylePriority.UseBorderColor = false;
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseBorderWidth = false;
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:#,0.00##}";
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel12.Summary = xrSummary2;
            this.xrLabel12.TextAlignment = TextAlignment.MiddleRight;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.xrLabel16,
            this.xrLabel15});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ReportFooter.HeightF = 127F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.StylePriority.UseFont = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderColor = Color.LightGray;
            this.xrLabel16.Borders = BorderSide.Top;
            this.xrLabel16.BorderWidth = 2F;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.LocationFloat = new PointFloat(1785.146F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(314.8542F, 68.58332F);
            this.xrLabel16.StylePriority.UseBorderColor = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseBorderWidth = false;
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:#,0.00##}";
            xrSummary3.Running = SummaryRunning.Page;
            this.xrLabel16.Summary = xrSummary3;
            this.xrLabel16.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel15
            // 
            this.xrLabel15.BorderColor = Color.LightGray;
            this.xrLabel15.Borders = BorderSide.Top;
            this.xrLabel15.BorderWidth = 2F;
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.LocationFloat = new PointFloat(1336.358F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(243.4167F, 68.58332F);
            this.xrLabel15.StylePriority.UseBorderColor = false;
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseBorderWidth = false;
            this.xrLabel15.StylePriority.UsePadding = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:#,0.00##}";
            xrSummary4.Running = SummaryRunning.Page;
            this.xrLabel15.Summary = xrSummary4;
            this.xrLabel15.TextAlignment = TextAlignment.MiddleRight;
            // 
            // ItensVendidosTotalizadosPorPessoa
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1,
            this.ReportFooter});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
            this.seriais,
            this.grades,
            this.gradeSeriais,
            this.lotes,
            this.loteSeriais,
            this.loteGrades,
            this.loteGradeSeriais,
            this.componentes,
            this.abastecimentos});
            this.Margins = new Margins(0, 0, 0, 0);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
