/*
 * Wraps a gMonoPadrao group built from five decimals: qBCMono, adRemIBS, adRemCBS, vIBSMono and
 * vCBSMono. gMonoPadraoFacadeFactory gathers these through chained setters, and Criar hands them
 * to the constructor. The resulting facade can be passed to
 * gIBSCBSMonoFacadeFactory.SetarIgMonoPadraoFacade, whose facade then holds a reference to this
 * same group object.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gMonoPadraoFacade : IgMonoPadraoFacade
{
    private readonly gMonoPadrao _gMonoPadrao;
    
    public gMonoPadraoFacade(
            decimal quantidadeTributadaNaMonofasia, 
            decimal percentualAdRemIbs, 
            decimal percentualAdRemCbs, 
            decimal valorIbsMonofasico, 
            decimal valorCbsMonofasico)
    {
        // The amounts are stored as given rather than computed from qBCMono and the rates. For
        // example, qBCMono 100 with adRemIBS 0.5 and vIBSMono 0 keeps vIBSMono at 0.
        _gMonoPadrao = new gMonoPadrao
        {
            qBCMono = quantidadeTributadaNaMonofasia,
            adRemIBS = percentualAdRemIbs,
            adRemCBS = percentualAdRemCbs,
            vIBSMono = valorIbsMonofasico,
            vCBSMono = valorCbsMonofasico
        };
    }

    /// <summary>
    /// Returns the same instance on every call, or null if the requested type does not fit.
    /// </summary>
    public TgMonoPadrao Obter<TgMonoPadrao>() where TgMonoPadrao : class => _gMonoPadrao as TgMonoPadrao;
}

public class gMonoPadraoFacadeFactory
{
    /// <summary>
    /// Fields left unset stay 0 and go into the group as 0.
    /// </summary>
    private decimal _quantidadeTributadaNaMonofasia;
    private decimal _percentualAdRemIbs;
    private decimal _percentualAdRemCbs;
    private decimal _valorIbsMonofasico;
    private decimal _valorCbsMonofasico;
    
    /// <summary>
    /// Setters overwrite the stored value and return this for chaining.
    /// </summary>
    public gMonoPadraoFacadeFactory SetarQuantidadeTributadaNaMonofasia(decimal quantidadeTributadaNaMonofasia)
    {
        _quantidadeTributadaNaMonofasia = quantidadeTributadaNaMonofasia;
        return this;
    }
    
    public gMonoPadraoFacadeFactory SetarPercentualAdRemIbs(decimal percentualAdRemIbs)
    {
        _percentualAdRemIbs = percentualAdRemIbs;
        return this;
    }
    
    public gMonoPadraoFacadeFactory SetarPercentualAdRemCbs(decimal percentualAdRemCbs)
    {
        _percentualAdRemCbs = percentualAdRemCbs;
        return this;
    }
    
    public gMonoPadraoFacadeFactory SetarValorIbsMonofasico(decimal valorIbsMonofasico)
    {
        _valorIbsMonofasico = valorIbsMonofasico;
        return this;
    }
    
    public gMonoPadraoFacadeFactory SetarValorCbsMonofasico(decimal valorCbsMonofasico)
    {
        _valorCbsMonofasico = valorCbsMonofasico;
        return this;
    }
    
    /// <summary>
    /// Each call yields a new facade and a new group, so values set afterwards do not reach facades
    /// already built.
    /// </summary>
    public IgMonoPadraoFacade Criar() => new gMonoPadraoFacade(_quantidadeTributadaNaMonofasia, _percentualAdRemIbs, _percentualAdRemCbs, _valorIbsMonofasico, _valorCbsMonofasico);
}
