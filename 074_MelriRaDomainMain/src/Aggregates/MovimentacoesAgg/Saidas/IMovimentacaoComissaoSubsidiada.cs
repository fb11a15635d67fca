/*
 * Exposes one Boolean telling whether a movement has ComissaoSubsidiada set.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IMovimentacaoComissaoSubsidiada
    {
        Boolean ComissaoSubsidiada { get; }
    }
}
