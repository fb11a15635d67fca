/*
 * Turns each invalidation record into an InutilizacaoConversao by passing its fields, plus a fixed
 * true flag and a year, to SetarInutilizacao in a single call.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes
{
    public static class InutilizacaoProjection
    {
        // Métodos de extensão

        public static IEnumerable<InutilizacaoConversao> ProjectListModelAsConversao(this IEnumerable<MovimentacaoNfeInutilizada> inutilizacoes)
        {
            // ToList runs the projection at once, so enumerating the result again does not rebuild
            // the conversion objects.
            return inutilizacoes
                .Select(ProjectModelAsConversao)
                .ToList();
        }

        // Métodos públicos

        public static InutilizacaoConversao ProjectModelAsConversao(MovimentacaoNfeInutilizada inutilizacao)
        {
            var inutilizacaoConversao = new InutilizacaoConversao();
            
            // The year comes from DataHora, or from DataInclusao when DataHora is null; for
            // example, a null DataHora with a DataInclusao in 2021 passes 2021.
            inutilizacaoConversao.SetarInutilizacao(inutilizacao.Id,
                true, inutilizacao.Modelo, inutilizacao.Serie,
                inutilizacao.Cnpj, inutilizacao.Justificativa,
                inutilizacao.NumeroInicial, inutilizacao.NumeroFinal,
                (inutilizacao.DataHora ?? inutilizacao.DataInclusao).Year);

            return inutilizacaoConversao;
        }
    }
}
