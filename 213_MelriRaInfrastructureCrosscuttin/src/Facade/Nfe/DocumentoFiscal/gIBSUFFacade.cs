/*
 * Builds a gIBSUF group the same way gIBSMunFacade builds gIBSMun: a percentage and a value, plus
 * gDif, gDevTrib and gRed, each read once from its facade at construction. gIBSUFFacadeFactory
 * collects the inputs through chained Setar methods, and each call overwrites the previous value.
 * Criar then creates a new facade from whatever is stored at that moment.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gIBSUFFacade : IgIBSUFFacade
{
    private readonly gIBSUF _gIBSUF;

    public gIBSUFFacade(
        decimal percentualIbs,
        IgDifFacade igDifFacade,
        IgDevTribFacade gDevTribFacade,
        IgRedFacade gRedFacade,
        decimal valorIbs)
    {
        // A null facade leaves its subgroup null instead of failing the construction.
        _gIBSUF = new gIBSUF
        {
            pIBSUF = percentualIbs,
            gDif = igDifFacade?.Obter<gDif>(),
            gDevTrib = gDevTribFacade?.Obter<gDevTrib>(),
            gRed = gRedFacade?.Obter<gRed>(),
            vIBSUF = valorIbs
        };
    }

    /// <summary>
    /// Yields null when the stored gIBSUF cannot be cast to the requested type.
    /// </summary>
    public TgIBSUF Obter<TgIBSUF>() where TgIBSUF : class => _gIBSUF as TgIBSUF;
}

public class gIBSUFFacadeFactory
{
    /// <summary>
    /// If their setters are never called, the decimals default to 0 and the facades to null.
    /// </summary>
    private decimal _percentualIbs;
    private IgDifFacade _gDifFacade;
    private IgDevTribFacade _gDevTribFacade;
    private IgRedFacade _gRedFacade;
    private decimal _valorIbs;
    
    public gIBSUFFacadeFactory SetarPercentualIbs(decimal percentualIbs)
    {
        _percentualIbs = percentualIbs;
        return this;
    }
    
    public gIBSUFFacadeFactory SetargDifFacade(IgDifFacade gDifFacade)
    {
        _gDifFacade = gDifFacade;
        return this;
    }
    
    public gIBSUFFacadeFactory SetargDevTribFacade(IgDevTribFacade gDevTribFacade)
    {
        _gDevTribFacade = gDevTribFacade;
        return this;
    }
    
    public gIBSUFFacadeFactory SetargRedFacade(IgRedFacade gRedFacade)
    {
        _gRedFacade = gRedFacade;
        return this;
    }
    
    public gIBSUFFacadeFactory SetarValorIbs(decimal valorIbs)
    {
        _valorIbs = valorIbs;
        return this;
    }

    /// <summary>
    /// Build the gDif, gDevTrib and gRed facades first; each Criar call returns a separate facade
    /// with its own gIBSUF.
    /// </summary>
    public IgIBSUFFacade Criar() => new gIBSUFFacade(_percentualIbs, _gDifFacade, _gDevTribFacade, _gRedFacade, _valorIbs);
}
