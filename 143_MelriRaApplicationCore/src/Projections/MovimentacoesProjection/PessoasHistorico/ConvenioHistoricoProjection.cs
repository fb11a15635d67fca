/*
 * Converts agreement history snapshots to ConvenioDto and back, carrying only the discount and its
 * type in either direction. A null snapshot becomes a ConvenioDtoNull placeholder, and that
 * placeholder type is turned back into null, so a missing agreement survives a round trip.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico
{
    public static class ConvenioHistoricoProjection
    {
        #region objeto de Dominio
        public static ConvenioDto ProjectedAsConvenioHistoricoDto(this ConvenioHistorico convenio)
        {
            if (HelperObject.IsNull(convenio))
            {
                return new ConvenioDtoNull();
            }

            return new ConvenioDto
            {
                Desconto = convenio.Desconto,
                TipoDesconto = convenio.TipoDesconto
            };
        }
        #endregion

        #region objeto de transferencia (dto)
        public static ConvenioHistorico MorfarConvenioHistorico(this ConvenioDto convenio)
        {
            if (HelperObject.Is<ConvenioDtoNull>(convenio))
            {
                return null;
            }

            // The fluent factory collects the discount and discount type, and Criar assembles the
            // snapshot from them.
            return FluentFactory<ConvenioHistoricoFactory>.Init().
                SetarDesconto(convenio.Desconto).
                SetarTipoDesconto(convenio.TipoDesconto).
                Criar();
        }
        #endregion
    }
}
