/*
 * Identifies which version of the ICMS agreement structure a delivered magnetic file follows,
 * numbered 1 to 3.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IdentificacaoDaEstruturaDoArquivoMagneticoEntregue
    {
        EstruturaConformeConvenioIcms5795NaVersaoDoConvenioIcms3199 = 1,
        EstruturaConformeConvenioIcms5795NaVersaoDoConvenioIcms6902 = 2,
        EstruturaConformeConvenioIcms5795NaVersaoDoConvenioIcms7603 = 3
    }
}
