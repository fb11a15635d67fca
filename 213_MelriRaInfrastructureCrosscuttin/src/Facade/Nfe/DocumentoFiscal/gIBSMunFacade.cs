/*
 * Builds a gIBSMun group from a percentage, a value and three optional nested groups taken from
 * their own facades, and exposes it through IgIBSMunFacade. gIBSMunFacadeFactory gathers these
 * inputs through chained setters, and Criar passes them to the constructor, which reads each
 * nested facade once. Its shape matches gIBSUFFacade; only the group type and its pIBSMun and
 * vIBSMun fields differ.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gIBSMunFacade : IgIBSMunFacade
{
    private readonly gIBSMun _gIBSMun;

    public gIBSMunFacade(
        decimal percentualIbs,
        IgDifFacade igDifFacade,
        IgDevTribFacade gDevTribFacade,
        IgRedFacade gRedFacade,
        decimal valorIbs)
    {
        // Each nested facade is optional: a null one leaves gDif, gDevTrib or gRed null in the
        // group.
        _gIBSMun = new gIBSMun
        {
            pIBSMun = percentualIbs,
            gDif = igDifFacade?.Obter<gDif>(),
            gDevTrib = gDevTribFacade?.Obter<gDevTrib>(),
            gRed = gRedFacade?.Obter<gRed>(),
            vIBSMun = valorIbs
        };
    }

    /// <summary>
    /// Returns the same stored group each time, or null when it cannot be cast to the requested
    /// type.
    /// </summary>
    public TgIBSMun Obter<TgIBSMun>() where TgIBSMun : class => _gIBSMun as TgIBSMun;
}

public class gIBSMunFacadeFactory
{
    private decimal _percentualIbs;
    /// <summary>
    /// Facades left unset stay null and decimals left unset stay 0.
    /// </summary>
    private IgDifFacade _gDifFacade;
    private IgDevTribFacade _gDevTribFacade;
    private IgRedFacade _gRedFacade;
    private decimal _valorIbs;
    
    public gIBSMunFacadeFactory SetarPercentualIbs(decimal percentualIbs)
    {
        _percentualIbs = percentualIbs;
        return this;
    }
    
    public gIBSMunFacadeFactory SetargDifFacade(IgDifFacade gDifFacade)
    {
        _gDifFacade = gDifFacade;
        return this;
    }
    
    public gIBSMunFacadeFactory SetargDevTribFacade(IgDevTribFacade gDevTribFacade)
    {
        _gDevTribFacade = gDevTribFacade;
        return this;
    }
    
    public gIBSMunFacadeFactory SetargRedFacade(IgRedFacade gRedFacade)
    {
        _gRedFacade = gRedFacade;
        return this;
    }
    
    public gIBSMunFacadeFactory SetarValorIbs(decimal valorIbs)
    {
        _valorIbs = valorIbs;
        return this;
    }

    /// <summary>
    /// The nested facades must be built before this call, because the constructor reads their
    /// groups right away.
    /// </summary>
    public IgIBSMunFacade Criar() => new gIBSMunFacade(_percentualIbs, _gDifFacade, _gDevTribFacade, _gRedFacade, _valorIbs);
}
