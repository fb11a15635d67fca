using System;

/// <summary>
/// Classe <see cref="EcfLeituraMemoriaFiscalData">EcfLeituraMemoriaFiscalData</see>.
/// </summary>
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes;

/// <summary>
/// Classe EcfLeituraMemoriaFiscalData.
/// </summary>
public class EcfLeituraMemoriaFiscalData : EcfLeituraMemoriaFiscal
{
    /// <summary>
    /// Data inicial para a validação da leitura de memória fiscal.
    /// </summary>
    private DateTime _dataInicial;

    /// <summary>
    /// Data final para validação da leitura de memória fiscal.
    /// </summary>
    private DateTime _dataFinal;

    /// <summary>
    /// Data inicial para a validação da leitura de memória fiscal.
    /// </summary>
    public DateTime DataInicial
    {
        // Defaults to DateTime.MinValue, as does DataFinal, so an untouched instance is valid over
        // that single point.
        get => _dataInicial;
        set => _dataInicial = value;
    }

    /// <summary>
    /// Data final para validação da leitura de memória fiscal.
    /// </summary>
    public DateTime DataFinal
    {
        // Compared with DataInicial including the time part, so a same-day range with a later
        // start time fails Valido.
        get => _dataFinal;
        set => _dataFinal = value;
    }

    /// <summary>
    /// Propriedade de validação.
    /// </summary>
    public override bool Valido => base.Valido && (DataFinal >= DataInicial);
}
