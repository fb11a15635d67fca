/*
 * Buyer presence indicator, numbered contiguously from 0 (in person) to 4 (not applicable).
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum IndicadorPresencaComprador
    {
        OperacaoPresencial = 0,
        OperaçaoNaoPresencialPelaInternet = 1,
        OperaçaoNaoPresencialTeleatendimento = 2,
        OperacaoNaoPresencialOutros = 3,
        NaoSeAplica = 4,
    }
}
