/*
 * String interaction item for an observation field. Limpar sets the value to an empty string
 * rather than null.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoObservacao : ItemInteracaoBase<ItemInteracaoObservacao, String>
    {
        public ItemInteracaoObservacao()
        {
        }

        public ItemInteracaoObservacao(string descricao, string valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = String.Empty;
    }
}
