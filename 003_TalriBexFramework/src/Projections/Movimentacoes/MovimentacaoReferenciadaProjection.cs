/*
 * Turns a list of referenced-movement conversion models into domain MovimentacaoReferenciada
 * instances. The public MorfarCollection maps each element through the private Morfar. Morfar
 * fills a MovimentacaoReferenciadaFactory obtained from FluentFactory and calls Criar.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using MovimentacaoReferenciadaConversao = TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.Movimentacoes.MovimentacaoReferenciada;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class MovimentacaoReferenciadaProjection
    {
        public static MovimentacaoReferenciada[] MorfarCollection(this IList<MovimentacaoReferenciadaConversao> movimentacoesReferenciadas)
        {
            // ToArray runs the mapping at once, so any factory error surfaces in this call, and an
            // empty list yields an empty array.
            return movimentacoesReferenciadas.Select(Morfar).ToArray();
        }

        private static MovimentacaoReferenciada Morfar(this MovimentacaoReferenciadaConversao movimentacaoReferenciada)
        {
            // NumeroSequencialEcf feeds SetarNumeroEcf and TipoMovimentacao feeds SetarTipo; the
            // other setters take the fields with matching names.
            return FluentFactory<MovimentacaoReferenciadaFactory>.Init()
                .SetarTipo(movimentacaoReferenciada.TipoMovimentacao)
                .SetarNumero(movimentacaoReferenciada.Numero)
                .SetarDataHoraEmissao(movimentacaoReferenciada.DataHoraEmissao)
                .SetarNomePessoa(movimentacaoReferenciada.NomePessoa)
                .SetarNumeroEcf(movimentacaoReferenciada.NumeroSequencialEcf)
                .SetarMovimentacaoReferencia(movimentacaoReferenciada.MovimentacaoReferencia)
                .Criar();
        }
    }
}
