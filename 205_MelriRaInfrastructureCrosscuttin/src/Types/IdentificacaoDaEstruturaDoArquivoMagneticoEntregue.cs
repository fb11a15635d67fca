/*
 * Names the delivered file structure versions as values 1 to 3.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types {
    /// <summary>
    /// Zero, the default, names no member.
    /// </summary>
    public enum IdentificacaoDaEstruturaDoArquivoMagneticoEntregue {
        EstruturaConformeConvenioIcms5795NaVersaoDoConvenioIcms3199 = 1,
        EstruturaConformeConvenioIcms5795NaVersaoDoConvenioIcms6902 = 2,
        EstruturaConformeConvenioIcms5795NaVersaoDoConvenioIcms7603 = 3
    }
}
