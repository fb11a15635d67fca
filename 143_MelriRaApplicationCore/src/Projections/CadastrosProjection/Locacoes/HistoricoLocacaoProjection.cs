/*
 * Maps rental history entries between HistoricoLocacao and HistoricoLocacaoDto. A null entry
 * projects to HistoricoLocacaoDtoNull, and the entry's new status is projected through
 * SituacaoLocacaoProjection. Going back, the DTO's status is resolved by its code through
 * SituacaoLocacaoProjection.Morfar, while the old status is copied unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Locacoes
{
    public static class HistoricoLocacaoProjection
    {
        public static HistoricoLocacaoDto ProjectedAsDto(this HistoricoLocacao historicoLocacao)
        {
            if (HelperObject.IsNull(historicoLocacao))
                return new HistoricoLocacaoDtoNull();

            // A missing new status becomes a blank SituacaoLocacaoDto instead of null, so readers
            // of NovaSituacaoLocacao need no null check.
            var novaSituacaoLocacao = historicoLocacao.SituacaoNova?.ProjectedAsDto() ?? new SituacaoLocacaoDto();

            return HelperObject.IsNull(historicoLocacao) ? (HistoricoLocacaoDto)new HistoricoLocacaoDtoNull() : new HistoricoLocacaoDto
            {
                DataHora = historicoLocacao.DataAlteracao,
                Usuario = historicoLocacao.Usuario,
                NovaSituacaoLocacao = novaSituacaoLocacao,
                SituacaoAntiga = historicoLocacao.SituacaoAntiga,
                Observacao = historicoLocacao.Observacao,
                Titulo = historicoLocacao.Titulo,
            };
        }
        public static IEnumerable<HistoricoLocacaoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoLocacao> historicosLocacao)
        {
            var listLocacoes = historicosLocacao.ToListEmptyWhenNull();

            // Empty input yields an empty List<HistoricoLocacaoDtoNull>, which covariance lets
            // stand as IEnumerable<HistoricoLocacaoDto>; it holds no elements.
            return listLocacoes.Any() ? listLocacoes.Select(ProjectedAsDto) : new List<HistoricoLocacaoDtoNull>();

        }
        public static HistoricoLocacao Morfar(this HistoricoLocacaoDto historicoLocacao)
        {
            // NovaSituacaoLocacao is dereferenced, so it must be set; a DTO built by
            // ProjectedAsDto above always has one.
            return historicoLocacao.Is<HistoricoLocacaoDtoNull>() 
                ? null 
                : HistoricoLocacao.Fabrica.Init()
                    .SetarId(historicoLocacao.Id)
                    .SetarDataAlteração(historicoLocacao.DataHora)
                    .SetarUsuario(historicoLocacao.Usuario)
                    .SetarStatusNovo(historicoLocacao.NovaSituacaoLocacao.Morfar())
                    .SetarSituacaoAntiga(historicoLocacao.SituacaoAntiga)
                    .SetarObservacao(historicoLocacao.Observacao)
                    .SetarTitulo(historicoLocacao.Titulo)
                    .Criar();              
        }
        public static IEnumerable<HistoricoLocacao> MorfarCollection(this IEnumerable<HistoricoLocacaoDto> historicoLocacao)
        {
            // Null or empty input yields Enumerable.Empty rather than null, unlike the kit item
            // conversion; the Select is deferred until enumeration.
            return historicoLocacao.ToListEmptyWhenNull().Any() 
                ? historicoLocacao.Select(Morfar) 
                : Enumerable.Empty<HistoricoLocacao>();
        }
    }
}
