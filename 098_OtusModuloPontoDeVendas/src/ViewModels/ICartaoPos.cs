/*
 * Payment item exposing a list of RedePosLocal entries and an Adicionar method for them.
 */
using System.Collections.Generic;
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public interface ICartaoPos : IItemPagamento
    {
        IList<RedePosLocal> Redes { get; }

        void Adicionar(RedePosLocal redePosLocal);
    }
}
