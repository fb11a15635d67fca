/*
 * Holds the raw-material list of a production order. The model is the item DTOs, and
 * ProjectedAsViewModel wraps each one into a linked or a plain item view model inside a shared
 * Lista. Plain items use that same list to reject duplicates. The add command appends a new
 * product. PodeEditar is pushed down to every item, but plain items without a stock-type view
 * model stay locked. Dispose releases the list.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class MateriaPrimaViewModel : ViewModelBase<IEnumerable<ItemEstoqueOrdemProducaoDto>>
    {
        public MateriaPrimaViewModel(IEnumerable<ItemEstoqueOrdemProducaoDto> itens, bool podeEditar = true) : base(itens)
        {
            // This runs before ProjectedAsViewModel, so Itens is still null and the setter only
            // refreshes the add command.
            PodeEditar = podeEditar;
        }

        public ISelecaoCommandParameter AdicionarMateriaPrimaCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                    x =>
                    {
                        // Duplicates are detected by ProdutoReferencia across every item, linked
                        // or plain.
                        if (Itens.Existe(y => y.Dto.ProdutoReferencia.Equals(x.ProdutoServico.Id)))
                        {
                            DialogoFactory.MostrarDialogoConfirma("Matéria-prima já existe na lista!");
                            return;
                        }

                        // Incluido marks the line as newly added. The new item gets the current
                        // PodeEditar and, when plain, the shared list.
                        Itens.Adicionar(CriarItemViewModel(new ItemEstoqueOrdemProducaoDto
                        {
                            ProdutoReferencia = x.ProdutoServico.Id,
                            ProdutoDescricao = x.ProdutoServico.ToText,
                            UnidadeMedida = x.ProdutoServico.UnidadeMedida.Sigla,
                            Estoque = x.ProdutoEmpresa.Estoque,
                            Incluido = true
                        }));
                    },
                    new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo != TipoProdutoServico.Servico, $"Selecione um cadastro do tipo 'Produto'!"),
                    PodeEditar);
            }
        }

        public bool PodeEditar
        {
            get { return GetProperty(() => PodeEditar); }
            set
            {
                SetProperty(() => PodeEditar, value, () =>
                {
                    RaisePropertyChanged(() => AdicionarMateriaPrimaCommandParameter);
                    if (Itens.IsNull())
                        return;
                    
                    foreach (IItemEstoqueOrdemProducaoViewModel item in Itens.Itens)
                    {
                        // Plain items created without stock have no stock-type view model and are
                        // always locked; every other item follows PodeEditar.
                        if(item.IsExactlyObject<ItemEstoqueOrdemProducaoViewModel>() && item.To<ItemEstoqueOrdemProducaoViewModel>().TipoEstoque.IsNull())
                        {
                            item.PodeEditar = false;
                            continue;
                        }
                        item.PodeEditar = PodeEditar;
                    }
                });
            }
        }

        public Lista<IItemEstoqueOrdemProducaoViewModel> Itens { get; set; }

        /// <summary>
        /// Items with a linked production order get the linked view model; all others get the plain
        /// one.
        /// </summary>
        private IItemEstoqueOrdemProducaoViewModel CriarItemViewModel(ItemEstoqueOrdemProducaoDto dto)
        {
            if (!dto.PossuiOrdemProducaoVinculada)
            {
                return new ItemEstoqueOrdemProducaoViewModel(dto, PodeEditar, Itens);
            }
            return new ItemEstoqueOrdemProducaoVinculadaViewModel(dto, PodeEditar);
        }

        public override void ProjectedAsViewModel()
        {
            // The list must exist before the items are created, because each plain item keeps a
            // reference to Itens for its duplicate check.
            Itens = new Lista<IItemEstoqueOrdemProducaoViewModel>();
            Itens.Adicionar(Model.Select(CriarItemViewModel));
            Itens.PosicionarNoPrimeiro();
        }

        public override void Dispose()
        {
            // Requires ProjectedAsViewModel to have run; otherwise Itens is null here.
            Itens.Dispose();
            Itens = null;
            base.Dispose();
        }
    }
}
