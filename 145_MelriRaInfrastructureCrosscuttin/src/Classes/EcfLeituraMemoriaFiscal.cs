using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

/// <summary>
/// Classe <see cref="EcfLeituraMemoriaFiscal">EcfLeituraMemoriaFiscal</see>.
/// </summary>
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes;

/// <summary>
/// Classe EcfLeituraMemoriaFiscal.
/// </summary>
public abstract class EcfLeituraMemoriaFiscal : IEcfLeituraMemoriaFiscal
{
    /// <summary>
    /// Data atual do documento.
    /// </summary>
    private readonly DateTime _dataAtual;

    /// <summary>
    /// Parâmetro que informa se é leitura completa (parâmetro de entrada)
    /// Completa = True, Simplificada = False
    /// </summary>
    private bool _completa;

    /// <summary>
    /// Parâmetro que informa se é leitura impressa (parâmetro de saída)
    /// Caso impressa o nome do arquivo será exibido no parâmetro strNomeArquivo
    /// </summary>
    private bool _impressa;

    /// <summary>
    /// Data atual do documento.
    /// </summary>
    public DateTime DataAtual => _dataAtual;

    /// <summary>
    /// Parâmetro que informa se é leitura completa (parâmetro de entrada)
    /// Completa = True, Simplificada = False.
    /// </summary>
    public bool Completa
    {
        // Completa picks the file name prefix, so changing it after construction changes
        // NomeArquivo but not DataAtual.
        get => _completa;
        set => _completa = value;
    }

    /// <summary>
    /// Parâmetro que informa se é leitura impressa (parâmetro de saída)
    /// Caso impressa o nome do arquivo será exibido no parâmetro strNomeArquivo.
    /// </summary>
    public bool Impressa { get => _impressa; set => _impressa = value; }

    /// <summary>
    /// Nome do arquivo de destino do banco de memória fiscal.
    /// </summary>
    public virtual string NomeArquivo => 
        (Completa ? "LMFC" : "LMFS") + HelperDate.FormatarData(DataAtual, FormatoData.yyyy_MM_dd) + "_" + HelperTime.FormatarHora(DataAtual, FormatoHora.HHmmss) + ".txt";

    /// <summary>
    /// Propriedade de Validação.
    /// </summary>
    public virtual bool Valido
    {
        get
        {
            // A printed reading needs no output file, so it is valid whatever NomeArquivo holds.
            if (Impressa) return true;
            // With the base name built from a fixed prefix and ".txt", this is never blank unless
            // a subclass overrides NomeArquivo.
            return !string.IsNullOrWhiteSpace(NomeArquivo);
        }
    }

    /// <summary>
    /// Construtor da classe.
    /// </summary>
    protected EcfLeituraMemoriaFiscal()
    {
        // Captured once, so every read of NomeArquivo on one instance gives the same date and hour
        // in the name.
        _dataAtual = DateTime.Now;
    }
}
