/*
 * Holds one item of a non-fiscal receipt as a description, a value and a discount or surcharge
 * given by kind and amount, all plain settable properties over private fields with no checks.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using static MelriRa.Infrastructure.Crosscutting.Ecf.Types.EcfTipo;

/// <summary>
/// Classe <see cref="EcfRegistrarItemComprovanteNaoFiscal">EcfRegistrarItemComprovanteNaoFiscal</see>.
/// </summary>
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes;

/// <summary>
/// Classe EcfRegistrarItemComprovanteNaoFiscal.
/// </summary>
public class EcfRegistrarItemComprovanteNaoFiscal : IEcfRegistrarItemComprovanteNaoFiscal
{
    private string _descricao;
    private decimal _valor;
    /// <summary>
    /// The enum type comes from EcfTipo through the using static import above.
    /// </summary>
    private DescontoAcrescimo _descontoAcrescimo;
    private decimal _valorDescontoAcrescimo;

    public string Descricao
    {
        get => _descricao;
        set => _descricao = value;
    }

    public decimal Valor
    {
        get => _valor;
        set => _valor = value;
    }

    public DescontoAcrescimo DescontoAcrescimo
    {
        get => _descontoAcrescimo;
        set => _descontoAcrescimo = value;
    }

    public decimal ValorDescontoAcrescimo
    {
        get => _valorDescontoAcrescimo;
        set => _valorDescontoAcrescimo = value;
    }

    public EcfRegistrarItemComprovanteNaoFiscal()
    {
        // Starts with an empty description rather than null.
        Descricao = string.Empty;
        Valor = 0;
        // Defaults to a percentage discount, so a caller who sets only ValorDescontoAcrescimo gets
        // that kind.
        DescontoAcrescimo = DescontoAcrescimo.DescontoPercentual;
        ValorDescontoAcrescimo = 0;
    }
}
