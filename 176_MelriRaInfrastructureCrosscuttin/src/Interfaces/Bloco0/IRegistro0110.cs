/*
 * Contract for the 0110 record: four settable enum indicators and one 0111 child, which
 * CriarRegistro0111 supplies into the Registro0111 property.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0110 : IRegistro
    {
        IndicadorDeIncidenciaTributaria COD_INC_TRIB { get; set; }
        IndicadorDeMetodoDeApropriacaoDeCreditos IND_APRO_CRED { get; set; }
        IndicadorDoTipoDeContribuicao COD_TIPO_CONT { get; set; }
        IndicadorCriterioEscrituracaoApuracao IND_REG_CUM { get; set; }

        IRegistro0111 Registro0111 { get; set; }
        void CriarRegistro0111();
    }
}
