/*
 * Copies a transfer Situacao into a SituacaoDto, yielding a blank SituacaoDto when the source is
 * null.
 */
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Transferencias
{
    public static class SituacaoProjection
    {
        public static SituacaoDto ProjectedAsDto(this Situacao situacao)
        {
            // Codigo is copied as is, while Cor and Descricao pass through ToStringEmptyWhenNull.
            return situacao != null
                ? new SituacaoDto()
                {
                    Codigo = situacao.Codigo
                    , Cor = situacao.Cor.ToStringEmptyWhenNull()
                    , Descricao = situacao.Descricao.ToStringEmptyWhenNull()
                }
                : new SituacaoDto();
        }
    }
}
