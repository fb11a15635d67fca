/*
 * Builds the settings subset sent to mobile clients from a Configuracao, taking the unwrapped
 * Valor of selected output and auxiliary settings.
 */
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Configuracoes
{
    public static class ConfiguracaoMobileProjection
    {
        public static ConfiguracaoMobileDto ProjectedAsMobileDto(this Configuracao configuracao)
        {
            if(!configuracao.IsNull())
            {
                // Saida is read without a null check, while a null Auxiliar short-circuits the
                // whole chain, leaving MensagemWhatsApp null rather than empty.
                var dto = new ConfiguracaoMobileDto
                {
                    ValorCouvertArtistico = configuracao.Saida.CouvertArtistico.Valor,
                    MontarComposicaoAutomaticamente = configuracao.Saida.MontarComposicaoAutomaticamente.Valor,
                    SolicitarImpressaoImagensAnexasDavOs = configuracao.Saida.SolicitarImpressaoImagensAnexasDavOs.Valor,
                    MensagemWhatsApp = configuracao.Auxiliar?.MensagemWhatsApp.Valor.ToStringEmptyWhenNull()
                };

                return dto;
            }

            // A null configuracao gives a default-constructed DTO, never null.
            return new ConfiguracaoMobileDto();
        }
    }
}
