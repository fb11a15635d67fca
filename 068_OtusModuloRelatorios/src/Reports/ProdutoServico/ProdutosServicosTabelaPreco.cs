/*
 * Builds a landscape DevExpress price-table report: the constructor creates four parameter view
 * models and adds them to Parametros, and ObterRelatorio reads their current selections to fetch
 * rows from the product/service report service. The rows are grouped by product code, and Ordenar
 * stamps each row with an Ordem value that follows the chosen ordering. GridOnCustomFieldSort then
 * makes the pivot grid sort its rows by Ordem. In the grid, the price-table description is the
 * column axis, so each product row shows one price cell per table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI.PivotGrid;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Dto;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.ViewModels.Tipos.SelecaoList;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    public partial class ProdutosServicosTabelaPreco : DevExpress.XtraReports.UI.XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Parameter view models created once in the constructor and read again each time
        /// ObterRelatorio runs.
        /// </summary>
        private readonly ComboBoxViewModel _tiposProdutoServico;
        private readonly SelecaoListViewModel<TabelaPrecoDto> _tabelaPreco;
        private readonly ComboBoxViewModel _ordenacao;
        private readonly ComboBoxViewModel _tipoItensComboBox;
        private bool _favorito;

        /// <summary>
        /// Codes of the ordering options; Ordenar switches on them, and any code not listed falls
        /// back to ordering by description.
        /// </summary>
        private const int OrdemDescricao = 0;
        private const int OrdemCodigoInterno = 1;
        private const int OrdemPrecoVendaOrdemCrescente = 2;
        private const int OrdemPrecoVendaOrdemDecrescente = 3;

        /// <summary>
        /// Parameters are added in the constructor in the order type, item type, price table,
        /// ordering.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; set; } = new List<TipoViewModelBase>();

        public ProdutosServicosTabelaPreco()
        {
            InitializeComponent();

            // Each enum pair's Key becomes the display text and its Value, cast to int, the code;
            // ObterRelatorio casts that code back to TipoProdutoServico.
            var tipos = HelperEnum.ObterParDeValores<TipoProdutoServico>().Select(x => new CodigoDescricaoDto { Codigo = (int)x.Value, Descricao = x.Key });
            _tiposProdutoServico = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Tipo",
                Opcoes = tipos
            });
            Parametros.Add(_tiposProdutoServico);

            var tipoItensDto = ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ObterTodos().Select(x => new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao }).ToList();
            tipoItensDto.Add(new CodigoDescricaoDto { Codigo = -1, Descricao = "Todos" });
            _tipoItensComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Tipo item",
                Opcoes = tipoItensDto,
            });

            _tipoItensComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_tipoItensComboBox);

            // The price-table list starts empty; an empty selection goes to the service as an
            // empty id sequence, which DescricaoDetalhada describes as all active tables.
            _tabelaPreco = new SelecaoListViewModel<TabelaPrecoDto>(new SelecaoDto
            {
                Titulo = "Tabela de preço"
            }, "TabelaPrecoListaView", true);
            Parametros.Add(_tabelaPreco);


            var tiposOrdenacao = new[]
            {
                new CodigoDescricaoDto { Codigo = OrdemDescricao, Descricao = "Descrição" },
                new CodigoDescricaoDto { Codigo = OrdemCodigoInterno, Descricao = "Código interno" },
                new CodigoDescricaoDto { Codigo = OrdemPrecoVendaOrdemCrescente, Descricao = "Preço de venda (crescente)" },
                new CodigoDescricaoDto { Codigo = OrdemPrecoVendaOrdemDecrescente, Descricao = "Preço de venda (decrescente)" }
            };
            _ordenacao = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = tiposOrdenacao
            });
            Parametros.Add(_ordenacao);
        }

        public string TituloRelatorio
        {
            get { return "Lista de tabelas de preço"; }
        }

        public string SubTituloRelatorio
        {
            get { return string.Format("Tipo: {0}", _tiposProdutoServico.ComboBox.ItemSelecionado.Descricao); }
        }

        public bool Retrato
        {
            get { return false; }
        }

        public string DescricaoDetalhada
        {
            get { return "Listagem com os preços das tabelas de preço por produto. Caso não informar tabela de preço, irá gerar de todas as tabelas de preços ativas."; }
        }

        public bool Favorito
        {
            get { return _favorito; }
            // Publishes the event on every set, even when the value does not change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<DevExpress.XtraReports.UI.XtraReport> ObterRelatorio()
        {
            // Sends the ids of the selected tables, the type code converted back to the enum, and
            // the raw item-type code.
            var retorno = await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<IEnumerable<RelatorioProdutoServicoTabelaPrecoDto>>>(x => x.ObterRelatorioProdutosServicosTabelaPreco(_tabelaPreco.Lista.Select(i => i.Id), (TipoProdutoServico)_tiposProdutoServico.ComboBox.ItemSelecionado.Codigo, _tipoItensComboBox.ComboBox.ItemSelecionado.Codigo));

            // In the designer only the code row field has SortMode Custom, so this handler sets
            // the order of the grid's rows.
            grid.CustomFieldSort += GridOnCustomFieldSort;

            // Ordenar returns a materialised list, so every row already carries its Ordem when the
            // grid reads it.
            grid.DataSource = Ordenar(retorno);
            grid.BestFit();
            return this;
        }

        private IEnumerable<RelatorioProdutoServicoTabelaPrecoDto> Ordenar(IEnumerable<RelatorioProdutoServicoTabelaPrecoDto> lista)
        {
            // Grouping by CodigoInterno gives all of a product's price-table rows one shared
            // Ordem, so they stay on a single grid row.
            var agrupa = lista.GroupBy(x => x.CodigoInterno).ToListEmptyWhenNull();

            switch (_ordenacao.ComboBox.ItemSelecionado.Codigo)
            {
                case OrdemCodigoInterno:
                    // Sorts on the key after ToInt rather than as text. The SelectMany index is
                    // the group's position: with groups sorted [B, A], all B rows get 0 and all A
                    // rows get 1.
                    return agrupa.OrderBy(x => x.Key.ToInt()).SelectMany((item, i) =>
                    {
                        return item.Select(x =>
                        {
                            x.Ordem = i;
                            return x;
                        });
                    }).ToList();
                case OrdemPrecoVendaOrdemCrescente:
                    // Only the first row of each group supplies PrecoVenda for the sort.
                    return agrupa.OrderBy(x => x.FirstOrDefault().PrecoVenda).SelectMany((item, i) =>
                    {
                        return item.Select(x =>
                        {
                            x.Ordem = i;
                            return x;
                        });
                    }).ToList();
                // Same as the ascending case but reversed, so the highest first-row PrecoVenda
                // gets Ordem 0.
                case OrdemPrecoVendaOrdemDecrescente:
                    return agrupa.OrderByDescending(x => x.FirstOrDefault().PrecoVenda).SelectMany((item, i) =>
                    {
                        return item.Select(x =>
                        {
                            x.Ordem = i;
                            return x;
                        });
                    }).ToList();
                // Covers OrdemDescricao and any unknown code. The trailing ToList runs the lazy
                // Select, which is where the Ordem setter is actually called.
                default:
                    return agrupa.OrderBy(x => x.FirstOrDefault().Descricao).SelectMany((item, i) =>
                    {
                        return item.Select(x =>
                        {
                            x.Ordem = i;
                            return x;
                        });
                    }).ToList();
            }
        }

        private void GridOnCustomFieldSort(object sender, PivotGridCustomFieldSortEventArgs e)
        {
            // Compares the Ordem of the two underlying source rows instead of the field values
            // shown in the grid.
            var orderByValue1 = e.GetListSourceColumnValue(e.ListSourceRowIndex1, "Ordem");
            var orderByValue2 = e.GetListSourceColumnValue(e.ListSourceRowIndex2, "Ordem");

            e.Result = System.Collections.Comparer.Default.Compare(orderByValue1, orderByValue2);
            // Handled must be true for the grid to use Result instead of its own comparison.
            e.Handled = true;
        }
    }
}
