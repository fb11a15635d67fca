/*
 * Buyer presence indicator: the first five members take the values 0 to 4 in order, and
 * OperacaoNaoPresencialOutros is set to 9.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum IndicadorPresencaComprador
    {
        NaoSeAplica,
        OperacaoPresencial,
        OperaçaoNaoPresencialPelaInternet,
        OperaçaoNaoPresencialTeleatendimento,
        NfceEmOperacaoComEntregaDomicilio,
        OperacaoNaoPresencialOutros = 9
    }
}
