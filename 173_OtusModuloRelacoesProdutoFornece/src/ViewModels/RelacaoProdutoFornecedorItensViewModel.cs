/*
 * View model for the items tab. It holds the searchable item list, keeps the search list sorted by
 * product description after construction and after each addition, and runs a search with the text
 * in Informacao. When the DTO is updated, it writes the list's items back onto the relation DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Windows.Input;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacaoProdutoFornecedorItensViewModel : ViewModelDtoBase<List<ItemRelacaoProdutoFornecedorDto>>
    {
        public RelacaoProdutoFornecedorItensViewModel(List<ItemRelacaoProdutoFornecedorDto> dtos)
        {
            ListaItemRelacaoProdutoFornecedor = new ListaItemRelacaoProdutoFornecedorViewModel(dtos);

            // Sorting happens once here and again in Adicionar; Pesquisar orders its own results,
            // so later searches stay sorted too.
            OrdenarLista();

            PesquisarCommand = new DelegateCommand(Pesquisar);
        }

        private void OrdenarLista()
        {
            // This sorts only the visible search list, not Itens, and then calls RecuperarFoco to
            // restore focus after the reorder.
            ListaItemRelacaoProdutoFornecedor.ListaPesquisa.Ordenar(a => a.Item.ProdutoServicoEmpresa.ProdutoServico.Descricao);
            RecuperarFoco();
        }

        public ListaItemRelacaoProdutoFornecedorViewModel ListaItemRelacaoProdutoFornecedor
        {
            get { return GetProperty(() => ListaItemRelacaoProdutoFornecedor); }
            set { SetProperty(() => ListaItemRelacaoProdutoFornecedor, value); }
        }

        public string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }
        public ICommand PesquisarCommand { get; set; }
        private void Pesquisar()
        {
            ListaItemRelacaoProdutoFornecedor.Pesquisar(Informacao);
        }

        public void Adicionar(ItemRelacaoProdutoFornecedorDto item)
        {
            ListaItemRelacaoProdutoFornecedor.Adicionar(item);
            OrdenarLista();
        }

        public override void ProjectedAsViewModel()
        {
        }

        /// <summary>
        /// A DTO that is not a RelacaoProdutoFornecedorDto is left untouched. Otherwise the DTO
        /// receives the list's Itens, the same collection that Pesquisar filters by the Remover
        /// flag, before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var itens = dto as RelacaoProdutoFornecedorDto;
            if (itens.IsNull())
                return;

            itens.Itens = ListaItemRelacaoProdutoFornecedor.Itens;
            base.AtualizarDto(ref itens);
        }

        /// <summary>
        /// Validity is delegated entirely to the item list, and the form also reads it through its
        /// tab.
        /// </summary>
        public override bool Valido
        {
            get { return ListaItemRelacaoProdutoFornecedor.Valido; }
        }
    }
}
