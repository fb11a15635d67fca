/*
 * Wraps a promotion item DTO as a searchable list row and passes through the action that removes
 * it from the list.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class ItemPromocaoViewModel : ItemPesquisaComRemover<ItemPromocaoDto>
    {
        public ItemPromocaoViewModel(ItemPromocaoDto item, Action<object> removerCommand) : base(item, removerCommand)
        {
        }
    }
}
