/*
 * String interaction item for a text block. Clearing it sets the value to String.Empty and keeps
 * the description.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoTextBlock : ItemInteracaoBase<ItemInteracaoTextBlock, String>
    {
        public ItemInteracaoTextBlock()
        {
        }

        public ItemInteracaoTextBlock(string descricao, string valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = String.Empty;
    }
}
