/*
 * Holds the identification choices for an electronic invoice, turning raw integer codes into the
 * framework's enum types once, in the constructor, with private setters keeping them fixed
 * afterwards.
 */
using TalriBex.Framework.Models.Enums.Movimentacoes;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class IdentificacaoNfe
    {
        public IdentificacaoNfe(int tipoImpressaoDanfe, int indicadorOperacaoConsumidor, int indicadorPresencaComprador, string ieSubstitutoTributario, int indicadorIeDestinatario){
            // Enum casts do not validate, so an integer with no matching member is kept as its raw
            // numeric value.
            TipoImpressaoDanfe = (TipoOrientacaoDanfe)tipoImpressaoDanfe;
            IndicadorOperacaoConsumidor = (TipoIndicadorOperacaoConsumidorFinal)indicadorOperacaoConsumidor;
            IndicadorPresencaComprador = (TipoIndicadorPresencaComprador)indicadorPresencaComprador;
            // The only value kept as text, stored without conversion or checks.
            IeSubstitutoTributario = ieSubstitutoTributario;
            IndicadorIeDestinatario = (TipoIndicadorIeDestinatario)indicadorIeDestinatario;
        }

        public TipoOrientacaoDanfe TipoImpressaoDanfe { get; private set; }
        public TipoIndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidor { get; private set; }
        public TipoIndicadorPresencaComprador IndicadorPresencaComprador { get; private set; }
        public string IeSubstitutoTributario { get; private set; }
        public TipoIndicadorIeDestinatario IndicadorIeDestinatario { get; private set; }
    }
}
