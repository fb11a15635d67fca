/*
 * Resolves the domain nature of operation through NaturezasOperacao.ObterPorCodigo, using only the
 * model's Codigo.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class NaturezaOperacaoProjection
    {
        public static INaturezaOperacao Morfar(this NaturezaOperacao naturezaOperacao)
        {
            return NaturezasOperacao.ObterPorCodigo(naturezaOperacao.Codigo);
        }
    }
}
