/*
 * Wraps a gIBSCredPres group that holds a percentage and two amounts. A fluent factory collects
 * the three decimals and builds the facade through Criar. Obter then returns the group cast to the
 * requested type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gIBSCredPresFacade : IgIBSCredPresFacade
{
    private readonly gIBSCredPres _gIBSCredPres;

    public gIBSCredPresFacade(decimal percentualCreditoPresumido,
        decimal valorCreditoPresumido,
        decimal valorCreditoPresumidoCondicaoSuspensiva)
    {
        _gIBSCredPres = new gIBSCredPres
        {
            pCredPres = percentualCreditoPresumido,
            vCredPres = valorCreditoPresumido,
            vCredPresCondSus = valorCreditoPresumidoCondicaoSuspensiva
        };
    }

    /// <summary>
    /// Returns null rather than throwing when the group cannot be cast to the requested type.
    /// </summary>
    public TgIBSCredPres Obter<TgIBSCredPres>() where TgIBSCredPres : class => _gIBSCredPres as TgIBSCredPres;
}

public class gIBSCredPresFacadeFactory
{
    /// <summary>
    /// Any value left unset stays 0. For example, calling only SetarValorCreditoPresumido(10m) and
    /// then Criar gives pCredPres 0, vCredPres 10 and vCredPresCondSus 0.
    /// </summary>
    private decimal _percentualCreditoPresumido;
    private decimal _valorCreditoPresumido;
    private decimal _valorCreditoPresumidoCondicaoSuspensiva;
    
    /// <summary>
    /// Setters return this so calls chain; a repeated call keeps only the last value.
    /// </summary>
    public gIBSCredPresFacadeFactory SetarPercentualCreditoPresumido(decimal percentualCreditoPresumido)
    {
        _percentualCreditoPresumido = percentualCreditoPresumido;
        return this;
    }

    public gIBSCredPresFacadeFactory SetarValorCreditoPresumido(decimal valorCreditoPresumido)
    {
        _valorCreditoPresumido = valorCreditoPresumido;
        return this;
    }

    public gIBSCredPresFacadeFactory SetarValorCreditoPresumidoCondicaoSuspensiva(decimal valorCreditoPresumidoCondicaoSuspensiva)
    {
        _valorCreditoPresumidoCondicaoSuspensiva = valorCreditoPresumidoCondicaoSuspensiva;
        return this;
    }
    
    /// <summary>
    /// Copies the current values into a new facade on each call, and that facade builds its group
    /// at once, so later setter calls leave it unchanged.
    /// </summary>
    public IgIBSCredPresFacade Criar() => new gIBSCredPresFacade(_percentualCreditoPresumido, _valorCreditoPresumido, _valorCreditoPresumidoCondicaoSuspensiva);
}
