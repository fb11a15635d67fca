/*
 * Maps logs of component changes in a product composition into transfer objects for display. The
 * action type is turned into its enum description text, and the collection method returns an empty
 * sequence when no logs are present.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class LogAlteracaoComposicaoProjection
    {
        public static LogAlteracaoComposicaoDto ProjectedAsDto(this LogComponenteAlterado log)
        {
            return new LogAlteracaoComposicaoDto
            {
                TipoAcaoLogComponenteAlterado = HelperEnum.RetornarDescricao(log.TipoAcaoLogComponenteAlterado).ToStringEmptyWhenNull(),
                ComponenteReferencia = log.ComponenteReferencia.ToStringEmptyWhenDefault(),
                Quantidade = log.Quantidade,
                DataHora = log.DataHora,
                NomeUsuario = log.NomeUsuario.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<LogAlteracaoComposicaoDto> ProjectedAsCollectionDto(this IEnumerable<LogComponenteAlterado> logs)
        {
            // Materialising into a list lets Any and Select work on a single list instead of
            // walking the input twice.
            var logComponenteAlteradosAux = logs.ToListEmptyWhenNull();

            return logComponenteAlteradosAux.Any()
                ? logComponenteAlteradosAux.Select(ProjectedAsDto)
                : Enumerable.Empty<LogAlteracaoComposicaoDto>();
        }
    }
}
