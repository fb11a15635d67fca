/*
 * Maps unit-of-measure history snapshots to UnidadeMedidaDto and back, in the same way as the
 * sector projection. Going out, a missing snapshot becomes UnidadeMedidaDtoNull and null Descricao
 * or Sigla become empty strings. Coming back, both null and the placeholder become null. Any other
 * DTO is turned into a UnidadeMedida entity by UnidadeMedidaProjection.Morfar and then
 * snapshotted.
 */
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ProdutosServicosHistorico
{
    public static class UnidadeMedidaHistoricoProjection
    {
        #region objeto de Dominio
        public static UnidadeMedidaDto ProjectedAsUnidadeMedidaHistoricoDto(this UnidadeMedidaHistorico unidadeMedidaHistorico)
        {
            if (HelperObject.IsNull(unidadeMedidaHistorico))
            {
                return new UnidadeMedidaDtoNull();
            }

            // Id carries the referenced unit's id, not the snapshot's own, and the IsHora and
            // IsUnidade flags are copied unchanged.
            return new UnidadeMedidaDto
            {
                Id = unidadeMedidaHistorico.UnidadeMedidaReferencia.ToString(),
                Descricao = HelperString.ToStringEmptyWhenNull(unidadeMedidaHistorico.Descricao),
                Sigla = HelperString.ToStringEmptyWhenNull(unidadeMedidaHistorico.Sigla),
                IsHora = unidadeMedidaHistorico.IsHora,
                IsUnidade = unidadeMedidaHistorico.IsUnidade
            };
        }
        #endregion

        #region objeto de transferencia (dto)
        public static UnidadeMedidaHistorico MorfarUnidadeMedidaHistorico(this UnidadeMedidaDto unidadeMedida)
        {
            if (HelperObject.IsNull(unidadeMedida))
            {
                return null;
            }

            // This check makes a UnidadeMedidaDtoNull produced by
            // ProjectedAsUnidadeMedidaHistoricoDto come back as null, so a round trip of a missing
            // unit stays missing.
            if (HelperObject.Is<UnidadeMedidaDtoNull>(unidadeMedida))
            {
                return null;
            }

            // The history snapshot is taken from the rebuilt entity, the same path
            // ProdutoServicoHistoricoProjection uses when a caller passes a UnidadeMedida.
            return UnidadeMedidaProjection.Morfar(unidadeMedida).MorfarUnidadeMedidaHistorico();
        }
        #endregion
    }
}
