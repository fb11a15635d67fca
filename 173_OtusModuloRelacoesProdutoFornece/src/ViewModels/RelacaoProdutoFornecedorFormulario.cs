/*
 * Builds the relation form from a DTO. The main tab gets two callbacks: one creates the items tab
 * from a list, and the other adds a single item. The items tab therefore exists only after one of
 * them runs, and the form's validity depends on it existing.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacaoProdutoFornecedorFormulario : FormularioEntity<RelacaoProdutoFornecedorDto>
    {
        public RelacaoProdutoFornecedorFormulario(RelacaoProdutoFornecedorDto dto)
            : base(dto)
        {
            // Both callbacks are passed before any items tab exists, so the main view model
            // decides when the items tab is first created.
            AdicionarProjetarAbas(new RelacaoProdutoFornecedorAbaViewModel(new RelacaoProdutoFornecedorViewModel(Dto, CriarAbaItens, AdicionarItem)));
        }

        private void CriarAbaItens(List<ItemRelacaoProdutoFornecedorDto> itens)
        {
            AdicionarAba(new RelacaoProdutoFornecedorItensAbaViewModel(new RelacaoProdutoFornecedorItensViewModel(itens)));
        }

        /// <summary>
        /// This reuses the items tab when one exists. Otherwise it creates the tab with a
        /// one-element list, so the first added item creates the tab.
        /// </summary>
        private void AdicionarItem(ItemRelacaoProdutoFornecedorDto item)
        {
            var itens = Abas.FirstOrDefault(x => x.Is<RelacaoProdutoFornecedorItensAbaViewModel>());
            if (itens != null)
            {
                (itens.ViewModel as RelacaoProdutoFornecedorItensViewModel).Adicionar(item);
            }
            else
            {
                CriarAbaItens(new List<ItemRelacaoProdutoFornecedorDto>() { item });
            }
        }

        /// <summary>
        /// The form is invalid until an items tab exists, even when every tab present is valid.
        /// </summary>
        public override bool Valido
        {
            get
            {
                return Abas.All(x => x.Valido) && Abas.Any(x => x.Is<RelacaoProdutoFornecedorItensAbaViewModel>());
            }
        }
    }
}
