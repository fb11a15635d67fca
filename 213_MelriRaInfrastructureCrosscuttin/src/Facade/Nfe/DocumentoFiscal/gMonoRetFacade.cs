/*
 * Wraps a gMonoRet group of five decimals (qBCMonoRet, adRemIBSRet, vIBSMonoRet, adRemCBSRet,
 * vCBSMonoRet) behind IgMonoRetFacade. gMonoRetFacadeFactory stores each value through a chained
 * setter, and Criar builds the facade, which creates the group at once. When the facade is passed
 * to SetarIgMonoRetFacade, gIBSCBSMonoFacade later reads the group with Obter<gMonoRet>().
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gMonoRetFacade : IgMonoRetFacade
{
    private readonly gMonoRet _gMonoRet;

    public gMonoRetFacade(
            decimal quantidadeTributadaRetida,
            decimal percentualAdRemIbsRetido,
            decimal valorIbsRetido,
            decimal percentualAdRemCbsRetido,
            decimal valorCbsRetido)
    {
        // The parameter order here is quantity, IBS rate, IBS amount, CBS rate, CBS amount.
        // gMonoPadraoFacade differs: it takes both rates before both amounts.
        _gMonoRet = new gMonoRet
        {
            qBCMonoRet = quantidadeTributadaRetida,
            adRemIBSRet = percentualAdRemIbsRetido,
            vIBSMonoRet = valorIbsRetido,
            adRemCBSRet = percentualAdRemCbsRetido,
            vCBSMonoRet = valorCbsRetido
        };
    }

    /// <summary>
    /// Returns null instead of throwing when the cast fails.
    /// </summary>
    public TgMonoRet Obter<TgMonoRet>() where TgMonoRet : class => _gMonoRet as TgMonoRet;
}

public class gMonoRetFacadeFactory
{
    /// <summary>
    /// All five default to 0 when their setter is not called.
    /// </summary>
    private decimal _quantidadeTributadaRetida;
    private decimal _percentualAdRemIbsRetido;
    private decimal _valorIbsRetido;
    private decimal _percentualAdRemCbsRetido;
    private decimal _valorCbsRetido;
    
    /// <summary>
    /// Each setter overwrites its field and returns this, so the last call for a field wins.
    /// </summary>
    public gMonoRetFacadeFactory SetarQuantidadeTributadaRetida(decimal quantidadeTributadaRetida)
    {
        _quantidadeTributadaRetida = quantidadeTributadaRetida;
        return this;
    }
    
    public gMonoRetFacadeFactory SetarPercentualAdRemIbsRetido(decimal percentualAdRemIbsRetido)
    {
        _percentualAdRemIbsRetido = percentualAdRemIbsRetido;
        return this;
    }
    
    public gMonoRetFacadeFactory SetarValorIbsRetido(decimal valorIbsRetido)
    {
        _valorIbsRetido = valorIbsRetido;
        return this;
    }
    
    public gMonoRetFacadeFactory SetarPercentualAdRemCbsRetido(decimal percentualAdRemCbsRetido)
    {
        _percentualAdRemCbsRetido = percentualAdRemCbsRetido;
        return this;
    }
    
    public gMonoRetFacadeFactory SetarValorCbsRetido(decimal valorCbsRetido)
    {
        _valorCbsRetido = valorCbsRetido;
        return this;
    }
    
    /// <summary>
    /// Passes the fields in constructor order. Every parameter is decimal, so a mixed-up order
    /// would still compile.
    /// </summary>
    public IgMonoRetFacade Criar() => new gMonoRetFacade(_quantidadeTributadaRetida, _percentualAdRemIbsRetido, _valorIbsRetido, _percentualAdRemCbsRetido, _valorCbsRetido);
}
