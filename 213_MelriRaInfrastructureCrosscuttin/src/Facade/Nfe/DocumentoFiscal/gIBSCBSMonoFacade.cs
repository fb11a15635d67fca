/*
 * Assembles a gIBSCBSMono group from up to four nested group facades and two decimal totals, and
 * exposes it through IgIBSCBSMonoFacade. Callers first build each nested facade, for example with
 * gMonoPadraoFacadeFactory. They pass those facades and the totals to gIBSCBSMonoFacadeFactory
 * through its chained Setar methods, then call Criar, which forwards every stored value to the
 * constructor. The constructor reads each nested group once, so the built group holds whatever
 * those facades returned at that moment.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gIBSCBSMonoFacade : IgIBSCBSMonoFacade
{
    /// <summary>
    /// Built once in the constructor and never replaced; Obter hands out this same instance on
    /// every call.
    /// </summary>
    private readonly gIBSCBSMono _gIBSCBSMono;

    public gIBSCBSMonoFacade(
        IgMonoPadraoFacade igMonoPadraoFacade,
        IgMonoRetenFacade igMonoRetenFacade,
        IgMonoRetFacade igMonoRetFacade,
        IgMonoDifFacade igMonoDifFacade,
        decimal totalIbsMonofasico,
        decimal totalCbsMonofasico)
    {
        // A null facade leaves its subgroup null instead of throwing. With the gMonoPadraoFacade
        // in this namespace, gMonoPadrao here is the same object that facade holds, so a change
        // made through either one is seen by both.
        _gIBSCBSMono = new gIBSCBSMono
        {
            gMonoPadrao = igMonoPadraoFacade?.Obter<gMonoPadrao>(),
            gMonoReten = igMonoRetenFacade?.Obter<gMonoReten>(),
            gMonoRet = igMonoRetFacade?.Obter<gMonoRet>(),
            gMonoDif = igMonoDifFacade?.Obter<gMonoDif>(),
            vTotIBSMonoItem = totalIbsMonofasico,
            vTotCBSMonoItem = totalCbsMonofasico
        };
    }

    /// <summary>
    /// The as cast yields null instead of throwing when gIBSCBSMono cannot be cast to the requested
    /// type: Obter&lt;gIBSCBSMono&gt;() returns the group, Obter&lt;string&gt;() returns null.
    /// </summary>
    public TgIBSCBSMono Obter<TgIBSCBSMono>() where TgIBSCBSMono : class => _gIBSCBSMono as TgIBSCBSMono;
}

public class gIBSCBSMonoFacadeFactory
{
    /// <summary>
    /// Facades left unset stay null and totals left unset stay 0, so Criar with no setters gives
    /// four null subgroups and both totals 0.
    /// </summary>
    private IgMonoPadraoFacade _igMonoPadraoFacade;
    private IgMonoRetenFacade _igMonoRetenFacade;
    private IgMonoRetFacade _igMonoRetFacade;
    private IgMonoDifFacade _igMonoDifFacade;
    private decimal _totalIbsMonofasico;
    private decimal _totalCbsMonofasico;
    
    /// <summary>
    /// Each Setar overwrites the previous value and returns this for chaining, so the order of
    /// calls does not matter.
    /// </summary>
    public gIBSCBSMonoFacadeFactory SetarIgMonoPadraoFacade(IgMonoPadraoFacade igMonoPadraoFacade)
    {
        _igMonoPadraoFacade = igMonoPadraoFacade;
        return this;
    }
    
    public gIBSCBSMonoFacadeFactory SetarIgMonoRetenFacade(IgMonoRetenFacade igMonoRetenFacade)
    {
        _igMonoRetenFacade = igMonoRetenFacade;
        return this;
    }
    
    public gIBSCBSMonoFacadeFactory SetarIgMonoRetFacade(IgMonoRetFacade igMonoRetFacade)
    {
        _igMonoRetFacade = igMonoRetFacade;
        return this;
    }
    
    public gIBSCBSMonoFacadeFactory SetarIgMonoDifFacade(IgMonoDifFacade igMonoDifFacade)
    {
        _igMonoDifFacade = igMonoDifFacade;
        return this;
    }
    
    public gIBSCBSMonoFacadeFactory SetarTotalIbsMonofasico(decimal totalIbsMonofasico)
    {
        _totalIbsMonofasico = totalIbsMonofasico;
        return this;
    }
    
    public gIBSCBSMonoFacadeFactory SetarTotalCbsMonofasico(decimal totalCbsMonofasico)
    {
        _totalCbsMonofasico = totalCbsMonofasico;
        return this;
    }

    /// <summary>
    /// Each call creates a new facade from the current field values, so later Setar calls do not
    /// change facades already created.
    /// </summary>
    public IgIBSCBSMonoFacade Criar() => new gIBSCBSMonoFacade(_igMonoPadraoFacade, _igMonoRetenFacade, _igMonoRetFacade, _igMonoDifFacade, _totalIbsMonofasico, _totalCbsMonofasico);
}
