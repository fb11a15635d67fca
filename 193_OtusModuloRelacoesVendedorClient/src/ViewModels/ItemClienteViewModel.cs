/*
 * A list row for one seller–client link DTO that adds nothing of its own and passes the item and
 * its remove callback to the generic base.
 */
#region Using

using System;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class ItemClienteViewModel : ItemPesquisaComRemover<ItemRelacaoVendedorClienteDto>
    {
        public ItemClienteViewModel(ItemRelacaoVendedorClienteDto item, Action<object> removerCommand) : base(item, removerCommand)
        {
        }
    }
}
