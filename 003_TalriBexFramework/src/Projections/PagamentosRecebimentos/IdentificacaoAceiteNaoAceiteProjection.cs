/*
 * Converts the TipoAceite enum into the domain acceptance identification object by passing its
 * integer value to the fluent factory.
 */
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas.IdentificacoesAceite;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.IdentificacoesAceite;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class IdentificacaoAceiteNaoAceiteProjection
    {
        public static IdentificacaoAceiteNaoAceite Morfar(this TipoAceite tipoAceite)
        {            
            // The cast sends the enum's underlying number, so the factory's result depends on
            // TipoAceite's numeric values.
            return FluentFactory<IdentificacaoAceiteNaoAceiteFactory>.Init().Criar((int)tipoAceite);
        }
    }
}
