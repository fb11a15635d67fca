/*
 * Wraps one kit item for the kit's item list. It passes the item and a removal callback to the
 * shared searchable-list base, and ListaItemKitViewModel creates instances through CriarItem.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Base;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.Kits.ViewModels
{
    public class ItemKitViewModel : ItemPesquisaComRemover<ItemKitDto>
    {
        public ItemKitViewModel(ItemKitDto item, Action<object> removerCommand) : base(item, removerCommand)
        {
        }
    }
}
