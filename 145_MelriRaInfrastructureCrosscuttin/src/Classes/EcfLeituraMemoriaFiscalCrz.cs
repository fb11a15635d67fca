/// <summary>
/// Classe <see cref="EcfLeituraMemoriaFiscalCrz">EcfLeituraMemoriaFiscalCrz</see>.
/// </summary>
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes;

/// <summary>
/// Classe EcfLeituraMemoriaFiscalCrz.
/// </summary>
public class EcfLeituraMemoriaFiscalCrz : EcfLeituraMemoriaFiscal
{
    /// <summary>
    /// Número do CRZ inicial.
    /// </summary>
    private int _crzInicial;

    /// <summary>
    /// Número do CRZ final.
    /// </summary>
    private int _crzFinal;

    /// <summary>
    /// Número do CRZ inicial.
    /// </summary>
    public int CrzInicial
    {
        // No lower bound is enforced here; negative or zero counters pass Valido as long as the
        // range is not inverted.
        get => _crzInicial;
        set => _crzInicial = value;
    }

    /// <summary>
    /// Número do CRZ final.
    /// </summary>
    public int CrzFinal
    {
        get => _crzFinal;
        set => _crzFinal = value;
    }

    /// <summary>
    /// Propriedade de validação.
    /// </summary>
    public override bool Valido
    {
        // Equal start and end counters are accepted, so a single-counter range is valid; an
        // inverted range such as 10 to 5 is not.
        get { return base.Valido && !(CrzFinal < CrzInicial); }
    }
}
