/*
 * Builds a landscape DevExpress report of outgoing movements, one row per document with its
 * origin, number, model, series, date, person, sale total, cost total, profit and profit
 * percentage, and optionally the item rows of each document. The constructor creates the filter
 * view models and adds each one to Parametros; each is also kept in its own field so that
 * ObterRelatorio can read the chosen values directly. ObterRelatorio sends those values to a
 * remote service, sorts what comes back with Ordenar, binds it as DataSource and fills the filter
 * captions in the page header. InitializeComponent builds the bands: the page header with filter
 * captions and column titles, the per-document detail, a nested band over the Itens member with
 * its own header and subtotal footer, and a closing footer with totals and an overall percentage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Pesquisa;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Navigation;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Prism.Events;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    /// <summary>
    /// Representa o relatorio de demonstração de lucro por movimentação
    /// </summary>
    public class MovimentacaoLucro : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        #region propriedades
        /// <summary>
        /// Data hora inicial
        /// </summary>
        private readonly DataViewModel _dataHoraInicial;

        /// <summary>
        /// Data hora final
        /// </summary>
        private readonly DataViewModel _dataHoraFinal;

        /// <summary>
        /// Ordenações combo box
        /// </summary>
        private readonly ComboBoxViewModel _ordenacoesComboBox;

        /// <summary>
        /// Preco
        /// </summary>
        private readonly ComboBoxViewModel _precoComboBox;

        /// <summary>
        /// Vendedor
        /// </summary>
        private readonly SelecaoValidacaoViewModel<PessoaDto> _vendedor;

        /// <summary>
        /// Pessoa
        /// </summary>
        private readonly SelecaoViewModel<PessoaDto> _pessoa;

        /// <summary>
        /// Origens
        /// </summary>
        private readonly ComboBoxViewModel _origensMovimentacoes;

        /// <summary>
        /// Natureza da operação
        /// </summary>
        private readonly ComboBoxViewModel _naturezaOperacao;

        /// <summary>
        /// Exibir itens
        /// </summary>
        private readonly BoleanoViewModel _exibirItens;

        /// <summary>
        /// Situações
        /// </summary>
        private readonly ComboBoxViewModel _situacoesMovimentacoes;

        /// <summary>
        /// Define se este relatório foi marcado com favorito
        /// </summary>
        private bool _favorito;

        /// <summary>
        /// Parâmetros que o relatório irá possuir
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        #endregion

        #region controles
        /// <summary>
        /// Container that owns bindingSource1, because the binding source is created with it;
        /// Dispose releases it through this field.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private System.Windows.Forms.BindingSource bindingSource1;
        /// <summary>
        /// Nested band bound to the Itens member of each LucroMovimentacaoDto. ObterRelatorio
        /// toggles its Visible flag from the "Exibir itens" checkbox.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand detailItens;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRLabel xrLabel31;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel40;
        private DevExpress.XtraReports.UI.XRLabel xrLabel39;
        private DevExpress.XtraReports.UI.XRLabel xrLabel38;
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        private DevExpress.XtraReports.UI.XRLabel xrLabel36;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        private DevExpress.XtraReports.UI.XRLabel xrLabel41;
        private DevExpress.XtraReports.UI.XRLabel xrLabel42;
        private DevExpress.XtraReports.UI.XRLabel xrLabel43;
        private DevExpress.XtraReports.UI.XRLabel xrLabel46;
        private DevExpress.XtraReports.UI.XRLabel xrLabel45;
        private DevExpress.XtraReports.UI.XRLabel xrLabel44;
        private DevExpress.XtraReports.UI.XRLabel lblVendedor;
        private DevExpress.XtraReports.UI.XRLabel lblNatureza;
        private DevExpress.XtraReports.UI.XRLabel lblOrigem;
        private DevExpress.XtraReports.UI.XRLabel txtVendedor;
        private DevExpress.XtraReports.UI.XRLabel xrLabel48;
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        private DevExpress.XtraReports.UI.XRLabel xrLabel50;
        private DevExpress.XtraReports.UI.XRLabel xrLabel49;
        private DevExpress.XtraReports.UI.XRLabel lblSituacao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        /// <summary>
        /// Overall profit percentage shown in the closing footer. It divides by the cost sum, not
        /// the sale sum: with sales 150 and costs 100 the expression gives (150 − 100) × 100 / 100
        /// = 50.
        /// </summary>
        private DevExpress.XtraReports.UI.CalculatedField calculatedField1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        #endregion

        /// <summary>
        /// Each filter view model is created here and added to Parametros in a fixed order.
        /// Building the nature-of-operation list calls the service synchronously with .Result, so
        /// the constructing thread is blocked until that call answers.
        /// </summary>
        public MovimentacaoLucro()
        {
            // The designer layout must exist before the constructor goes on, since ObterRelatorio
            // later writes to controls such as detailItens and lblVendedor.
            InitializeComponent();

            _dataHoraInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataHoraInicial);

            _dataHoraFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataHoraFinal);

            _pessoa = new SelecaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Pessoa" }, "PessoaListaView", true);
            Parametros.Add(_pessoa);

            // The validator accepts a selected person only when Fisica.Vendedor is not the
            // VendedorDtoNull object; any other person is rejected with the given message.
            _vendedor = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto
            {
                Titulo = "Vendedor"
            },
                "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(
                    x => x.Fisica.Vendedor.Is<VendedorDtoNull>() == false,
                    "Selecione uma pessoa do tipo 'Vendedor'!",
                    TipoPessoaCadastro.Vendedor,
                    System.Windows.HorizontalAlignment.Center),
                true);
            Parametros.Add(_vendedor);

            // Keeps only the origins returned for the current system type and MEI flag that
            // implement IOrigemSaida, and turns each into a code/description pair for the combo
            // box.
            var listaOrigens = OrigensPesquisaMovimentacao.Dados
                .ObterPorSistema(DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI)
                .Where(x => x is IOrigemSaida)
                .Select(origem => new CodigoDescricaoDto
                {
                    Codigo = origem.Codigo,
                    Descricao = origem.Descricao
                }).ToList();
            _origensMovimentacoes = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Origem das movimentações",
                Opcoes = listaOrigens
            }, "");
            Parametros.Add(_origensMovimentacoes);

            // Every known movement situation becomes an option, with no filtering.
            var listaSituacoes = SituacoesMovimentacao.Dados
                .Select(situacao => new CodigoDescricaoDto
                {
                    Codigo = situacao.Codigo,
                    Descricao = situacao.Descricao
                }).ToList();
            _situacoesMovimentacoes = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação das movimentações",
                Opcoes = listaSituacoes
            }, "");
            Parametros.Add(_situacoesMovimentacoes);

            // The list starts with a code 0 entry labelled "Todas", so this combo offers code 0
            // next to the real nature codes that are sent to the service.
            var listaOpcoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 0, Descricao = "Todas" }
            };
            var listaNatureza = DadosSistema.GetService()
                .Canal<INaturezaOperacaoModuleService, Task<IEnumerable<NaturezaOperacaoDto>>>(x => x.Obter()).Result;
            // Only outgoing natures are kept, and codes 3 and 21 are excluded explicitly. ToInt
            // converts each nature code to the int used by CodigoDescricaoDto.
            listaOpcoes.AddRange(listaNatureza.Where(x => x.IsSaida && x.Codigo != 3 && x.Codigo != 21).Select(x => new CodigoDescricaoDto
            {
                Codigo = x.Codigo.ToInt(),
                Descricao = x.Descricao
            }));
            _naturezaOperacao = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Natureza da operação",
                Opcoes = listaOpcoes
            }, "");
            Parametros.Add(_naturezaOperacao);

            // The options come from the TipoPrecoCustoRelatorio enum: the pair's Key becomes the
            // description and its Value, cast to int, becomes the code.
            var listaTipoPreco = HelperEnum.ObterParDeValores<TipoPrecoCustoRelatorio>().Select(x => new CodigoDescricaoDto
            {
                Codigo = (int)x.Value,
                Descricao = x.Key
            });
            _precoComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Tipo preço custo",
                Opcoes = listaTipoPreco
            }, "");
            Parametros.Add(_precoComboBox);

            _exibirItens = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir itens das movimentações" }, "");
            Parametros.Add(_exibirItens);

            // Codes 1 to 9 here must match the cases in Ordenar; a code added here without a
            // matching case leaves the rows in the order the service returned them.
            var listaOrdenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Número documento" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Data documento (crescente)" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Data documento (descrescente)" },
                new CodigoDescricaoDto { Codigo = 4, Descricao = "Venda (crescente)" },
                new CodigoDescricaoDto { Codigo = 5, Descricao = "Venda (decrescente)" },
                new CodigoDescricaoDto { Codigo = 6, Descricao = "Custo (crescente)" },
                new CodigoDescricaoDto { Codigo = 7, Descricao = "Custo (decrescente)" },
                new CodigoDescricaoDto { Codigo = 8, Descricao = "Lucro (crescente)"},
                new CodigoDescricaoDto { Codigo = 9, Descricao = "Lucro (descrescente)" },
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = listaOrdenacoes
            }, "");
            Parametros.Add(_ordenacoesComboBox);
        }

        /// <summary>
        /// Retorna o título para rasteabilidade
        /// </summary>
        public string TituloRelatorio => "Lucro por movimentação";

        /// <summary>
        /// Retorna/Somente leitura o subtítulo para rastreabilidade que será definido pelo usuário
        /// </summary>
        public string SubTituloRelatorio
        {
            get
            {
                // Both dates are formatted as day/month/year; the person and seller parts are
                // added only when that selection has a non-empty Referencia.
                var subtitulo = $"De {_dataHoraInicial.DataHora:dd/MM/yyyy} até {_dataHoraFinal.DataHora:dd/MM/yyyy}";
                if (!string.IsNullOrEmpty(_pessoa.Referencia))
                {
                    subtitulo += $" Da pessoa: {_pessoa.DescricaoReferencia}";
                }
                if (!string.IsNullOrEmpty(_vendedor.Referencia))
                {
                    subtitulo += $" Do vendedor: {_vendedor.DescricaoReferencia}";
                }
                return subtitulo;
            }
        }

        /// <summary>
        /// Define o relatório como retrato ou paisagem
        /// </summary>
        public bool Retrato => false;

        /// <summary>
        /// Descrição detalhada do relatório
        /// </summary>
        public string DescricaoDetalhada => "Relatório de movimentações com demonstração do lucro estimado, " +
                                         "com filtro por origem da movimentação, natureza de operação, pessoa e vendedor, que podem ou não, serem informados. \n" +
                                         "Obs.: Não serão retornados resultados de notas com finalidade: 'NF-e ajuste', " +
                                         "'NF-e complementar' ou 'Devolução de mercadoria'.";

        /// <summary>
        /// Define se este relatório é um favorito do usuário
        /// </summary>
        public bool Favorito
        {
            get => _favorito;
            // Every assignment publishes FavoritouRelatorioEvent, including one that sets the
            // value it already had.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Retorna o relatório
        /// </summary>
        /// <returns></returns>
        public async Task<XtraReport> ObterRelatorio()
        {
            // The arguments go in the order the service signature expects. The price-type combo
            // passes its whole selected item, while the other combos pass only the selected
            // Codigo. No null check is made on ItemSelecionado, so each combo is expected to have
            // a selection before this runs.
            var resultado = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<LucroMovimentacaoDto>>>(service =>
                service.LucroMovimentacao(_dataHoraInicial.DataHora, _dataHoraFinal.DataHora,
                    _precoComboBox.ComboBox.ItemSelecionado, _pessoa.Referencia, _vendedor.Referencia,
                    _situacoesMovimentacoes.ComboBox.ItemSelecionado.Codigo,
                    _origensMovimentacoes.ComboBox.ItemSelecionado.Codigo,
                    _naturezaOperacao.ComboBox.ItemSelecionado.Codigo));

            // Replaces the design-time bindingSource1 with the sorted result, so every band reads
            // the fetched rows.
            DataSource = Ordenar(resultado);
            detailItens.Visible = _exibirItens.Valor;

            // The page-header captions repeat the descriptions of the chosen filters, so the
            // printed report shows which filters produced it.
            lblSituacao.Text = _situacoesMovimentacoes.ComboBox.ItemSelecionado.Descricao;
            lblOrigem.Text = _origensMovimentacoes.ComboBox.ItemSelecionado.Descricao;
            lblNatureza.Text = _naturezaOperacao.ComboBox.ItemSelecionado.Descricao;
            lblVendedor.Text = _vendedor.DescricaoReferencia;
            // The "Vendedor:" caption and its value are hidden together when no seller is chosen,
            // so the header does not show an empty seller line.
            txtVendedor.Visible = !string.IsNullOrEmpty(_vendedor.DescricaoReferencia);
            lblVendedor.Visible = !string.IsNullOrEmpty(_vendedor.DescricaoReferencia);

            // Returns this same instance, so each call overwrites the DataSource and captions set
            // by the previous call.
            return this;
        }

        /// <summary>
        /// Ordena a lista de acordo com o parâmetro recebido
        /// </summary>
        /// <param name="resultado">Resultado</param>
        /// <returns></returns>
        private IEnumerable<LucroMovimentacaoDto> Ordenar(IEnumerable<LucroMovimentacaoDto> resultado)
        {
            // Each case from 1 to 9 sorts and materializes the rows into a List; any other code
            // returns the input unchanged. LINQ OrderBy is stable, so rows with equal keys keep
            // the service's order. For example, code 5 puts the document with the largest
            // VendaTotal first.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    resultado = resultado.OrderBy(x => x.Numero).ToList();
                    break;

                case 2:
                    resultado = resultado.OrderBy(x => x.Data).ToList();
                    break;

                case 3:
                    resultado = resultado.OrderByDescending(x => x.Data).ToList();
                    break;

                case 4:
                    resultado = resultado.OrderBy(x => x.VendaTotal).ToList();
                    break;

                case 5:
                    resultado = resultado.OrderByDescending(x => x.VendaTotal).ToList();
                    break;

                case 6:
                    resultado = resultado.OrderBy(x => x.CustoTotal).ToList();
                    break;

                case 7:
                    resultado = resultado.OrderByDescending(x => x.CustoTotal).ToList();
                    break;

                case 8:
                    resultado = resultado.OrderBy(x => x.ValorLucro).ToList();
                    break;

                case 9:
                    resultado = resultado.OrderByDescending(x => x.ValorLucro).ToList();
                    break;
            }

            return resultado;
        }

        /// <summary>
        /// Libera os recursos utilizados
        /// </summary>
        /// <param name="disposing">Indica se os recursos gerenciados devem ser liberados</param>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent has not run; the base class still has
            // to be disposed in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout uses tenths of a millimetre at 254 DPI, on a custom landscape page 2770 wide
        /// and 2100 high with zero margins. Matching columns in the header, detail and footer bands
        /// share x positions and widths: for example, Lucro starts at 2320.208 and is 224.8958 wide
        /// in each band, so moving one column means moving its partners too. Each summary runs over
        /// its group: in the item footer it totals one document's items, and in GroupFooter2 it
        /// totals all documents.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel50 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            detailItens = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            lblSituacao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            lblVendedor = new DevExpress.XtraReports.UI.XRLabel();
            lblNatureza = new DevExpress.XtraReports.UI.XRLabel();
            lblOrigem = new DevExpress.XtraReports.UI.XRLabel();
            txtVendedor = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel40 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel44 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel41 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            calculatedField1 = new DevExpress.XtraReports.UI.CalculatedField();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel50, xrLabel31, xrLabel30, xrLabel29, xrLabel28, xrLabel27, xrLabel7, xrLabel6, xrLabel5, xrLabel2, xrLabel1 });
            Detail.Dpi = 254F;
            Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            Detail.HeightF = 58.42004F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel50
            // 
            xrLabel50.BorderColor = System.Drawing.Color.Black;
            xrLabel50.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel50.CanGrow = false;
            xrLabel50.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Origem") });
            xrLabel50.Dpi = 254F;
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new System.Drawing.SizeF(351.8961F, 58.42F);
            xrLabel50.StylePriority.UseBorderColor = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel31.Dpi = 254F;
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(2722.375F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new System.Drawing.SizeF(47.625F, 58.41999F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "%";
            xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel30
            // 
            xrLabel30.BorderColor = System.Drawing.Color.Black;
            xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel30.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "ValorLucro", "{0:n2}") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(2320.208F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(224.8958F, 58.42F);
            xrLabel30.StylePriority.UseBorderColor = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "xrLabel30";
            xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel29
            // 
            xrLabel29.BorderColor = System.Drawing.Color.Black;
            xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel29.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentualLucro", "{0:n2}") });
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(2545.104F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(177.271F, 58.42F);
            xrLabel29.StylePriority.UseBorderColor = false;
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "xrLabel29";
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel28
            // 
            xrLabel28.BorderColor = System.Drawing.Color.Black;
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel28.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "CustoTotal", "{0:n2}") });
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(1812.208F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel28.StylePriority.UseBorderColor = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "xrLabel28";
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderColor = System.Drawing.Color.Black;
            xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel27.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "VendaTotal", "{0:n2}") });
            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(2066.208F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel27.StylePriority.UseBorderColor = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "xrLabel27";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel7
            // 
            xrLabel7.BorderColor = System.Drawing.Color.Black;
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Data", "{0:dd/MM/yyyy}") });
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(822.8544F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel7.StylePriority.UseBorderColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "xrLabel7";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel6
            // 
            xrLabel6.BorderColor = System.Drawing.Color.Black;
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Serie") });
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(695.8544F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(127F, 58.42F);
            xrLabel6.StylePriority.UseBorderColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "xrLabel6";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderColor = System.Drawing.Color.Black;
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Modelo") });
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(534.4586F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(161.3958F, 58.42F);
            xrLabel5.StylePriority.UseBorderColor = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "xrLabel5";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.BorderColor = System.Drawing.Color.Black;
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel2.CanGrow = false;
            xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Pessoa") });
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(1076.855F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(735.3533F, 58.42F);
            xrLabel2.StylePriority.UseBorderColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.BorderColor = System.Drawing.Color.Black;
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Numero") });
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(351.8961F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(182.5625F, 58.42F);
            xrLabel1.StylePriority.UseBorderColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "xrLabel1";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // detailItens
            // 
            detailItens.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail1, GroupFooter1, GroupHeader1 });
            detailItens.DataMember = "Itens";
            detailItens.DataSource = bindingSource1;
            detailItens.Dpi = 254F;
            detailItens.Level = 0;
            detailItens.Name = "detailItens";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel13, xrLabel12, xrLabel11, xrLabel10, xrLabel9, xrLabel8, xrLabel4, xrLabel3, xrLabel14 });
            Detail1.Dpi = 254F;
            Detail1.Font = new System.Drawing.Font("Segoe UI", 10F);
            Detail1.HeightF = 58.42F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.PercentualLucro", "{0:n2}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(2545.104F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(177.271F, 58.42F);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "xrLabel13";
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.ValorLucro", "{0:n2}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(2320.208F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(224.8958F, 58.42F);
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "xrLabel12";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.CustoTotal", "{0:n2}") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(2066.208F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "xrLabel11";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.VendaTotal", "{0:n2}") });
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1812.208F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "xrLabel10";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel9
            // 
            xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Preco", "{0:n2}") });
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1558.208F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "xrLabel9";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel8
            // 
            xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Quantidade", "{0:n2}") });
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1333.312F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(224.8958F, 58.42F);
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "xrLabel8";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Descricao") });
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(367.7708F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(965.5415F, 58.42F);
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "xrLabel4";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.Codigo") });
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(113.7708F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "xrLabel3";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(2722.375F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(47.625F, 58.41999F);
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "%";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel15, xrLabel16, xrLabel17 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F);
            GroupFooter1.HeightF = 58.42F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.VendaTotal") });
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1812.208F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel15.Summary = xrSummary1;
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.CustoTotal") });
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(2066.208F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel16.Summary = xrSummary2;
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Itens.ValorLucro") });
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(2320.208F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(224.8958F, 58.42F);
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel17.Summary = xrSummary3;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel26, xrLabel25, xrLabel24, xrLabel23, xrLabel22, xrLabel21, xrLabel20, xrLabel19, xrLabel18 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F);
            GroupHeader1.HeightF = 116.84F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel26
            // 
            xrLabel26.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel26.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel26.Dpi = 254F;
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(2545.104F, 58.42004F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new System.Drawing.SizeF(224.896F, 58.42001F);
            xrLabel26.StylePriority.UseBorderColor = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "% Lucro";
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel25
            // 
            xrLabel25.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(2320.208F, 58.42004F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(224.8958F, 58.42001F);
            xrLabel25.StylePriority.UseBorderColor = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Lucro";
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel24
            // 
            xrLabel24.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(2066.208F, 58.42001F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel24.StylePriority.UseBorderColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Custo total";
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel23
            // 
            xrLabel23.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel23.Dpi = 254F;
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(1812.208F, 58.42F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel23.StylePriority.UseBorderColor = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "Venda total";
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel22
            // 
            xrLabel22.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1558.208F, 58.42001F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel22.StylePriority.UseBorderColor = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "Preço";
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel21
            // 
            xrLabel21.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1333.312F, 58.42F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(224.8958F, 58.42001F);
            xrLabel21.StylePriority.UseBorderColor = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "Quantidade";
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel20
            // 
            xrLabel20.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(367.7708F, 58.42004F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(965.5414F, 58.42001F);
            xrLabel20.StylePriority.UseBorderColor = false;
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Descrição";
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel19
            // 
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(113.7708F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(386.2917F, 58.42F);
            xrLabel19.Text = "Produtos/Serviços";
            // 
            // xrLabel18
            // 
            xrLabel18.BorderColor = System.Drawing.Color.Gainsboro;
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(113.7708F, 58.42F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel18.StylePriority.UseBorderColor = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Código";
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                lblSituacao, xrLabel51, xrLabel49, lblVendedor, lblNatureza, lblOrigem, txtVendedor, xrLabel48, xrLabel47,
                xrLabel40, xrLabel39, xrLabel38, xrLabel37, xrLabel36, xrLabel35, xrLabel34, xrLabel33, xrLabel32 });
            PageHeader.Dpi = 254F;
            PageHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            PageHeader.HeightF = 332.9967F;
            PageHeader.Name = "PageHeader";
            PageHeader.StylePriority.UseFont = false;
            // 
            // lblSituacao
            // 
            lblSituacao.Dpi = 254F;
            lblSituacao.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            lblSituacao.LocationFloat = new DevExpress.Utils.PointFloat(158.75F, 175.26F);
            lblSituacao.Name = "lblSituacao";
            lblSituacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblSituacao.SizeF = new System.Drawing.SizeF(2611.25F, 58.42F);
            lblSituacao.StylePriority.UseFont = false;
            lblSituacao.StylePriority.UseTextAlignment = false;
            lblSituacao.Text = "lblOrigem";
            lblSituacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel51
            // 
            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(0F, 175.26F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new System.Drawing.SizeF(158.75F, 58.42F);
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "Situação:";
            xrLabel51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel49
            // 
            xrLabel49.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel49.Dpi = 254F;
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(0F, 274.5767F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new System.Drawing.SizeF(351.8961F, 58.42F);
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.Text = "Origem";
            // 
            // lblVendedor
            // 
            lblVendedor.Dpi = 254F;
            lblVendedor.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            lblVendedor.LocationFloat = new DevExpress.Utils.PointFloat(182.5625F, 0F);
            lblVendedor.Name = "lblVendedor";
            lblVendedor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblVendedor.SizeF = new System.Drawing.SizeF(2587.437F, 58.42F);
            lblVendedor.StylePriority.UseFont = false;
            lblVendedor.StylePriority.UseTextAlignment = false;
            lblVendedor.Text = "lblVendedor";
            lblVendedor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblNatureza
            // 
            lblNatureza.Dpi = 254F;
            lblNatureza.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            lblNatureza.LocationFloat = new DevExpress.Utils.PointFloat(322.7917F, 58.42001F);
            lblNatureza.Name = "lblNatureza";
            lblNatureza.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblNatureza.SizeF = new System.Drawing.SizeF(2447.208F, 58.41998F);
            lblNatureza.StylePriority.UseFont = false;
            lblNatureza.StylePriority.UseTextAlignment = false;
            lblNatureza.Text = "lblNatureza";
            lblNatureza.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblOrigem
            // 
            lblOrigem.Dpi = 254F;
            lblOrigem.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            lblOrigem.LocationFloat = new DevExpress.Utils.PointFloat(140.2292F, 116.84F);
            lblOrigem.Name = "lblOrigem";
            lblOrigem.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblOrigem.SizeF = new System.Drawing.SizeF(2629.77F, 58.41997F);
            lblOrigem.StylePriority.UseFont = false;
            lblOrigem.StylePriority.UseTextAlignment = false;
            lblOrigem.Text = "lblOrigem";
            lblOrigem.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // txtVendedor
            // 
            txtVendedor.Dpi = 254F;
            txtVendedor.Font = new System.Drawing.Font("Segoe UI", 10F);
            txtVendedor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            txtVendedor.Name = "txtVendedor";
            txtVendedor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            txtVendedor.SizeF = new System.Drawing.SizeF(182.5625F, 58.42F);
            txtVendedor.StylePriority.UseFont = false;
            txtVendedor.StylePriority.UseTextAlignment = false;
            txtVendedor.Text = "Vendedor:";
            txtVendedor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel48
            // 
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42001F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new System.Drawing.SizeF(322.7917F, 58.42001F);
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.Text = "Natureza operação:";
            xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel47
            // 
            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(0F, 116.84F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new System.Drawing.SizeF(140.2292F, 58.42F);
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.Text = "Origem:";
            xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel40
            // 
            xrLabel40.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel40.Dpi = 254F;
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(2545.104F, 274.5767F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new System.Drawing.SizeF(224.896F, 58.42001F);
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "% Lucro";
            xrLabel40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel39.Dpi = 254F;
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(2320.208F, 274.5767F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new System.Drawing.SizeF(224.8958F, 58.41998F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Lucro";
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel38
            // 
            xrLabel38.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel38.Dpi = 254F;
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(2066.208F, 274.5767F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Venda total";
            xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel37
            // 
            xrLabel37.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel37.Dpi = 254F;
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(1812.208F, 274.5767F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Custo total";
            xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel36
            // 
            xrLabel36.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel36.Dpi = 254F;
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(1076.855F, 274.5767F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new System.Drawing.SizeF(735.3531F, 58.42F);
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.Text = "Pessoa";
            // 
            // xrLabel35
            // 
            xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel35.Dpi = 254F;
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(822.8545F, 274.5767F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.Text = "Data";
            xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel34
            // 
            xrLabel34.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel34.Dpi = 254F;
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(695.8543F, 274.5767F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new System.Drawing.SizeF(126.9999F, 58.42F);
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "Série";
            xrLabel34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel33.Dpi = 254F;
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(534.4587F, 274.5767F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(161.3958F, 58.42F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Modelo";
            xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel32.Dpi = 254F;
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(351.896F, 274.5767F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new System.Drawing.SizeF(182.5625F, 58.42F);
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.Text = "Número";
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                xrLabel53, xrLabel52, xrLabel46, xrLabel45, xrLabel44, xrLabel41, xrLabel42, xrLabel43 });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            GroupFooter2.HeightF = 233.68F;
            GroupFooter2.Name = "GroupFooter2";
            GroupFooter2.StylePriority.UseFont = false;
            // 
            // xrLabel53
            // 
            xrLabel53.Dpi = 254F;
            xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(2156.167F, 175.26F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new System.Drawing.SizeF(359.8333F, 58.42F);
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = " Percentual lucro:";
            xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel52
            // 
            xrLabel52.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "calculatedField1", "{0:n2}") });
            xrLabel52.Dpi = 254F;
            xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(2516F, 175.26F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.Text = "xrLabel52";
            xrLabel52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel46
            // 
            xrLabel46.Dpi = 254F;
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(2262F, 116.84F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.Text = "Lucro:";
            xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel45
            // 
            xrLabel45.Dpi = 254F;
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(2262F, 58.42F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "Custo total:";
            xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel44
            // 
            xrLabel44.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel44.Dpi = 254F;
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new System.Drawing.SizeF(2516F, 58.42F);
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "Venda total:";
            xrLabel44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel41
            // 
            xrLabel41.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "CustoTotal") });
            xrLabel41.Dpi = 254F;
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(2516F, 58.42F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel41.Summary = xrSummary4;
            xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel42
            // 
            xrLabel42.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel42.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "VendaTotal") });
            xrLabel42.Dpi = 254F;
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(2516F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:#.00}";
            xrSummary5.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel42.Summary = xrSummary5;
            xrLabel42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel43
            // 
            xrLabel43.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "ValorLucro") });
            xrLabel43.Dpi = 254F;
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(2516F, 116.84F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrSummary6.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel43.Summary = xrSummary6;
            xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // calculatedField1
            // 
            calculatedField1.Expression = "([].Sum([VendaTotal] - [CustoTotal]) * 100)  / [].Sum([CustoTotal])";
            calculatedField1.Name = "calculatedField1";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(LucroMovimentacaoDto);
            // 
            // MovimentacaoLucro
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                Detail, TopMargin, BottomMargin, detailItens, PageHeader, GroupFooter2 });
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
                calculatedField1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2100;
            PageWidth = 2770;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
