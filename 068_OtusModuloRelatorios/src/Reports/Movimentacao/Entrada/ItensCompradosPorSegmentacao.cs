/*
 * Builds a landscape report of purchased items grouped by segmentation. The constructor creates
 * the designer controls first and then the filter view models, adding each one to Parametros. It
 * also loads the purchase operation natures synchronously from a service. ObterRelatorio reads the
 * chosen filters and requests the matching items from the entry-movement service. When the
 * per-product option is on, it merges rows per product and rearranges the columns. It then filters
 * by segmentation, sorts by the chosen ordering and binds the list as the report's DataSource.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Application.Main.Dto.Vendas.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Prism.Events;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada
{
    public partial class ItensCompradosPorSegmentacao : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        #region Atributos

        /// <summary>
        /// When no reference is selected, no segmentation filter is applied. Otherwise rows are
        /// kept by comparing their Segmentacao text with this selection's DescricaoReferencia, not
        /// with its Referencia.
        /// </summary>
        private readonly SelecaoViewModel<TipoSegmentacaoDto> _tipoSegmentacao;
        private readonly DataViewModel _dataFinal;
        private readonly DataViewModel _dataInicial;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _tiposProdutosServicos;
        private readonly ComboBoxViewModel _situacoesMovimentacoes;
        private readonly ComboBoxViewModel _naturezaOperacao;
        private readonly SelecaoViewModel<PessoaDto> _pessoa;
        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoServico;
        /// <summary>
        /// ObterRelatorio reads this flag on every call to choose between per-document rows and
        /// rows merged per product.
        /// </summary>
        private readonly BoleanoViewModel _agruparPorProduto;

        #endregion

        public ItensCompradosPorSegmentacao()
        {
            // Must run before anything else, because it creates the labels that ObterRelatorio
            // later hides, resizes and moves.
            InitializeComponent();

            _tipoSegmentacao = new SelecaoViewModel<TipoSegmentacaoDto>(
                new SelecaoDto
                {
                    Titulo = "Tipo da segmentação"
                },
                "TipoSegmentacaoListaView", true);

            Parametros.Add(_tipoSegmentacao);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });

            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });

            Parametros.Add(_dataFinal);

            // Each option's Codigo is the enum's integer value, so ObterRelatorio can cast the
            // selected code straight back to TipoProdutoServico.
            var tiposProdutosServicos = HelperEnum.ObterParDeValores<TipoProdutoServico>();
            _tiposProdutosServicos = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Tipo",
                Opcoes = tiposProdutosServicos.Select(item => new CodigoDescricaoDto { Codigo = (int)item.Value, Descricao = item.Key })
            }, "");

            Parametros.Add(_tiposProdutosServicos);

            var situacoesMovimentacoes = SituacoesMovimentacoes.Dados;

            var listaParaCombo = new List<CodigoDescricaoDto>();

            foreach (var situacao in situacoesMovimentacoes)
            {
                var obj = new CodigoDescricaoDto { Codigo = situacao.Codigo, Descricao = situacao.Descricao };
                listaParaCombo.Add(obj);
            }

            _situacoesMovimentacoes = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação das movimentações",
                Opcoes = listaParaCombo
            }, "");

            Parametros.Add(_situacoesMovimentacoes);

            // "Todas" is inserted with code 0 ahead of the service data. The selected Codigo is
            // passed to the service unchanged, so 0 is what gets sent when "Todas" is chosen.
            var lista = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    Codigo = 0,
                    Descricao = "Todas"
                }
            };

            // Calling .Result blocks the constructor until the service answers. A failed task
            // surfaces here as an AggregateException, so the report cannot be built without this
            // call succeeding.
            var naturezasOperacoes =
               DadosSistema.GetService().Canal<INaturezaOperacaoModuleService, Task<IEnumerable<NaturezaOperacaoDto>>>(
                    x => x.Obter()).Result;

            // Only natures flagged IsCompra are offered. Their Codigo is converted to int so it
            // fits CodigoDescricaoDto.
            lista.AddRange(naturezasOperacoes.Where(x => x.IsCompra).Select(x => new CodigoDescricaoDto
            {
                Codigo = HelperObject.ToInt(x.Codigo),
                Descricao = x.Descricao
            }));

            _naturezaOperacao = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Natureza da operação",
                Opcoes = lista,
            }, "");

            Parametros.Add(_naturezaOperacao);

            _pessoa = new SelecaoViewModel<PessoaDto>(
                new SelecaoDto
                {
                    Titulo = "Pessoa"
                },
                "PessoaListaView", true);

            Parametros.Add(_pessoa);

            _produtoServico = new SelecaoProdutoServicoEmpresaViewModel(
                new SelecaoDto
                {
                    Titulo = "Produto"
                },
                "ProdutoServicoListaView");

            Parametros.Add(_produtoServico);

            // These codes must match the switch cases in ObterRelatorio. Any other code falls
            // through both switches and leaves the report empty.
            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1,Descricao ="Código interno"},
                new CodigoDescricaoDto { Codigo = 2,Descricao ="Descrição"},
                new CodigoDescricaoDto { Codigo = 3,Descricao ="Quantidade (crescente)"},
                new CodigoDescricaoDto { Codigo = 4,Descricao ="Quantidade (decrescente)"},
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenacoes, }, "");

            Parametros.Add(_ordenacoesComboBox);

            // Starts unchecked, so by default the report lists one row per movement.
            _agruparPorProduto = new BoleanoViewModel(new BoleanoDto { Titulo = "Agrupar por Produto", Valor = false }, "");

            Parametros.Add(_agruparPorProduto);
        }

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public string TituloRelatorio => "Itens comprados agrupados por segmentação";

        public string SubTituloRelatorio
        {
            get
            {
                // The subtitle always includes the type, situation and period. The period dates
                // are formatted dd/MM/yyyy.
                var subtitulo = $"Tipo: {_tiposProdutosServicos.ComboBox.ItemSelecionado.Descricao}. " +
                                $"Com a situação: {_situacoesMovimentacoes.ComboBox.ItemSelecionado.Descricao}." +
                                string.Format("De {0:dd/MM/yyyy} até {1:dd/MM/yyyy}", _dataInicial.DataHora, _dataFinal.DataHora);
                // The person and product parts are appended only when a selection exists, so an
                // empty filter leaves the subtitle shorter.
                if (!string.IsNullOrEmpty(_pessoa.Referencia))
                {
                    subtitulo += $" Da pessoa: {_pessoa.DescricaoReferencia}";
                }
                if (!string.IsNullOrEmpty(_produtoServico.Referencia))
                {
                    subtitulo += $" Do produto: {_produtoServico.DescricaoReferencia}";
                }
                return subtitulo;
            }
        }

        /// <summary>
        /// Matches the designer's Landscape = true page setup.
        /// </summary>
        public bool Retrato => false;

        public string DescricaoDetalhada => "Relação de itens comprados agrupados por segmentação, com filtro por segmentação, situação, natureza da operação, tipo de item, período, pessoa, vendedor e produto." +
                                            "\nE com opção para agrupar por produto.";

        private bool _favorito;

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                // The field is set before publishing, so subscribers that read Favorito see the
                // new value. The event fires on every assignment, even when the value does not
                // change.
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish<FavoritouRelatorioEvent>(new FavoritouRelatorioEvent(this, value));
            }
        }

        #region ObterRelatorio

        /// <summary>
        /// Fills DataSource with the filtered, sorted rows and returns this same report instance.
        /// The column layout is changed in place, so every call sets it explicitly for the current
        /// grouping choice.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // The item filter uses the person's Referencia but the product's
            // ProdutoServicoReferencia. The selected type code is cast back to the enum.
            var itensMovimentados =
                DadosSistema.GetService().Canal<IMovimentacaoEntradaRelatorioModuleService, Task<IEnumerable<ItemMovimentadoDto>>>(service =>
                    service.ObterItensCompradosComDadosPessoa(_dataInicial.DataHora, _dataFinal.DataHora, (TipoProdutoServico)_tiposProdutosServicos.ComboBox.ItemSelecionado.Codigo, true
                        , _naturezaOperacao.ComboBox.ItemSelecionado.Codigo, _pessoa.Referencia, _produtoServico.ProdutoServicoReferencia));


            var retorno = await itensMovimentados;

            // When no merging is requested, the service result is used as is.
            var collection = retorno;
            if (_agruparPorProduto.Valor)
            {
                // The key includes Preco, so the same product bought at two prices stays as two
                // rows. For example, two rows with the same code and price and quantities 2 and 3
                // become one row with Quantidade 5 and Total equal to the sum of both. Fields
                // outside the key, such as Numero or NomePessoa, stay unset, which is why their
                // columns are hidden below.
                collection =
                    retorno.GroupBy(g => new { g.CodigoInterno, g.Descricao, g.Preco, g.CodigoBarras, g.Segmentacao })
                        .Select(arg => new ItemMovimentadoDto
                        {
                            Segmentacao = arg.FirstOrDefault()?.Segmentacao,
                            CodigoInterno = arg.Key.CodigoInterno,
                            CodigoBarras = arg.Key.CodigoBarras,
                            Descricao = arg.Key.Descricao,
                            Preco = arg.Key.Preco,
                            Quantidade = arg.Sum(x => x.Quantidade),
                            Total = arg.Sum(x => x.Total)
                        }).ToListEmptyWhenNull();

                // Hides the per-document columns and their headers, since merged rows carry no
                // document, person or date values.
                Tipo.Visible = Pessoa.Visible = Saida.Visible = Emissao.Visible = Numero.Visible = TTipo.Visible
                    = TPessoa.Visible = TSaida.Visible = TEmissao.Visible = TNumero.Visible = false;

                // The description column starts near 495 and widened to 2019 ends near 2514, which
                // is exactly where the quantity column is moved.
                TDescricao.Size = new System.Drawing.Size(2019, 58);
                Descricao.Size = new System.Drawing.Size(2019, 58);
                TQuantidade.Location = new System.Drawing.Point(2514, 88);
                Quantidade.Location = new System.Drawing.Point(2514, 0);
                // With width 260 the footer sum ends at 2450 + 260 = 2710, so its right-aligned
                // total lines up with the moved quantity column.
                SQuantidade.Location = new System.Drawing.Point(2450, 5);
            }
            else
            {
                // Restores the designer's layout, so a report previously run in merged mode shows
                // all columns again.
                Tipo.Visible = Pessoa.Visible = Saida.Visible = Emissao.Visible = Numero.Visible = TTipo.Visible
                   = TPessoa.Visible = TSaida.Visible = TEmissao.Visible = TNumero.Visible = true;
                TDescricao.Size = new System.Drawing.Size(565, 58);
                Descricao.Size = new System.Drawing.Size(565, 58);
                TQuantidade.Location = new System.Drawing.Point(1060, 88);
                Quantidade.Location = new System.Drawing.Point(1060, 0);
                SQuantidade.Location = new System.Drawing.Point(1060, 5);
            }

            var collectionList = new List<ItemMovimentadoDto>();

            if (!string.IsNullOrEmpty(_tipoSegmentacao.Referencia))
            {
                switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
                {
                    case 1://Codigo Interno
                        // Sorts by the integer form of CodigoInterno rather than by its text, so
                        // codes order numerically.
                        collectionList.AddRange(collection.Where(x => x.Segmentacao.Equals(_tipoSegmentacao.DescricaoReferencia)).OrderBy(x => x.CodigoInterno.ToInt()));
                        break;
                    case 2://Descrição
                        collectionList.AddRange(collection.Where(x => x.Segmentacao.Equals(_tipoSegmentacao.DescricaoReferencia)).OrderBy(x => x.Descricao));
                        break;
                    case 3://Quantidade (crescente)
                        collectionList.AddRange(collection.Where(x => x.Segmentacao.Equals(_tipoSegmentacao.DescricaoReferencia)).OrderBy(x => x.Quantidade));
                        break;
                    case 4://Quantidade (decrescente)
                        collectionList.AddRange(
                            collection.Where(x => x.Segmentacao.Equals(_tipoSegmentacao.DescricaoReferencia)).OrderByDescending(x => x.Quantidade));
                        break;
                }
            }
            else
            {
                // Same orderings as above, applied to every segmentation.
                switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
                {
                    case 1://Codigo Interno
                        collectionList.AddRange(collection.OrderBy(x => x.CodigoInterno.ToInt()));
                        break;
                    case 2://Descrição
                        collectionList.AddRange(collection.OrderBy(x => x.Descricao));
                        break;
                    case 3://Quantidade (crescente)
                        collectionList.AddRange(collection.OrderBy(x => x.Quantidade));
                        break;
                    case 4://Quantidade (decrescente)
                        collectionList.AddRange(collection.OrderByDescending(x => x.Quantidade));
                        break;
                }
            }

            // The designer's group header groups by CnpjEmpresa, Empresa and Segmentacao, so the
            // chosen ordering applies within each group. The footer summaries total Quantidade and
            // Total across the whole report.
            DataSource = collectionList;

            return this;
        }

        #endregion
    }
}
