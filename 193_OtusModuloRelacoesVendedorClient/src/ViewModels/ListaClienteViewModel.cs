/*
 * Holds the clients linked to a seller inside the form. It wraps each link DTO in an
 * ItemClienteViewModel, flags removed rows instead of dropping them, and filters rows by a prefix
 * of the client's name.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class ListaClienteViewModel : ListaItensNaFichaBase<ItemClienteViewModel, ItemRelacaoVendedorClienteDto>
    {
        public ListaClienteViewModel(IEnumerable<ItemRelacaoVendedorClienteDto> pessoas)
            : base(pessoas)
        {
        }

        protected override ItemClienteViewModel CriarItem(ItemRelacaoVendedorClienteDto item)
        {
            return new ItemClienteViewModel(item, RemoverItemListaPesquisa);
        }

        /// <summary>
        /// Removal only sets Remover on the DTO, and the row stays in Itens, which is the list
        /// AtualizarDto later writes back.
        /// </summary>
        protected override void RemoverListaPrincipal(object obj)
        {
            (obj as ItemClienteViewModel).Item.Remover = true;
        }

        public override void Pesquisar(string informacao)
        {
            // The match ignores accents and case and tests only the start of the name, so "jose"
            // matches "José Silva". Flagged rows are left out.
            AdicionarListaPesquisa(Itens
              .Where(i => !i.Remover && HelperString.RemoveDiacritics(i.Cliente.Nome).ToLower().StartsWith(HelperString.RemoveDiacritics(informacao).ToLower()))
              .Select(CriarItem));
        }
    }
}
