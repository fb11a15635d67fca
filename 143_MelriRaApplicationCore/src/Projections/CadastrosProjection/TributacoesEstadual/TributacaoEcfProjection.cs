/*
 * Maps a TributacaoEcf between its domain and DTO forms. TributacaoEcfDtoNull acts as the null
 * object in both directions, so a null entity round-trips through that type and back to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual
{
    public static class TributacaoEcfProjection
    {
        public static TributacaoEcfDto ProjectedAsDto(this TributacaoEcf tributacaoEcf)
        {
            // A null entity becomes a TributacaoEcfDtoNull rather than null, so callers can read
            // the result without their own null check.
            if (HelperObject.IsNull(tributacaoEcf))
                return new TributacaoEcfDtoNull();

            var dto = new TributacaoEcfDto
            {
                Tributacao = tributacaoEcf.Tributacao,
                Percentual = tributacaoEcf.Percentual
            };
            return dto;
        }

        public static TributacaoEcf Morfar(this TributacaoEcfDto tributacaoEcf)
        {
            // This is the reverse of the null case above. Any other DTO is rebuilt through the
            // builder from Percentual and Tributacao only.
            if (HelperObject.Is<TributacaoEcfDtoNull>(tributacaoEcf))
                return null;
            var entidade = TributacaoEcf
                    .Criar()
                    .ComPercentual(tributacaoEcf.Percentual)
                    .ComTributacao(tributacaoEcf.Tributacao)
                .Build();
            return entidade;
        }
    }
}
