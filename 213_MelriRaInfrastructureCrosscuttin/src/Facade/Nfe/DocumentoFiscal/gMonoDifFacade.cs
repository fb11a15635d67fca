/*
 * Wraps a gMonoDif group of two percentages and two amounts, paired as pDifIBS with vIBSMonoDif
 * and pDifCBS with vCBSMonoDif. gMonoDifFacadeFactory collects the four decimals through chained
 * setters, and Criar builds the facade, which creates the group at once. The resulting
 * IgMonoDifFacade can be passed to gIBSCBSMonoFacadeFactory.SetarIgMonoDifFacade, and
 * gIBSCBSMonoFacade then reads the group through Obter<gMonoDif>().
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gMonoDifFacade : IgMonoDifFacade
{
    private readonly gMonoDif _gMonoDif;

    public gMonoDifFacade(
        decimal percentualDiferimentoIbsImpostoMonofasico, 
        decimal valorIbsMonofasicoDiferido, 
        decimal percentualDiferimentoCbsImpostoMonofasico, 
        decimal valorCbsMonofasicoDiferido)
    {
        // Values are stored as given, and nothing ties the amounts to the percentages, so a
        // percentage of 0 with a nonzero amount is kept unchanged.
        _gMonoDif = new gMonoDif
        {
            pDifIBS = percentualDiferimentoIbsImpostoMonofasico,
            vIBSMonoDif = valorIbsMonofasicoDiferido,
            pDifCBS = percentualDiferimentoCbsImpostoMonofasico,
            vCBSMonoDif = valorCbsMonofasicoDiferido
        };
    }

    /// <summary>
    /// Returns this same gMonoDif instance on each call, or null when it cannot be cast to the
    /// requested type.
    /// </summary>
    public TgMonoDif Obter<TgMonoDif>() where TgMonoDif : class => _gMonoDif as TgMonoDif;
}

public class gMonoDifFacadeFactory
{
    /// <summary>
    /// Each field starts at 0 and goes into the built group as 0 unless its setter is called.
    /// </summary>
    private decimal _percentualDiferimentoIbsImpostoMonofasico;
    private decimal _valorIbsMonofasicoDiferido;
    private decimal _percentualDiferimentoCbsImpostoMonofasico;
    private decimal _valorCbsMonofasicoDiferido;
    
    /// <summary>
    /// Each setter overwrites the stored value and returns the same factory, so calls can chain in
    /// any order.
    /// </summary>
    public gMonoDifFacadeFactory SetarPercentualDiferimentoIbsImpostoMonofasico(decimal percentualDiferimentoIbsImpostoMonofasico)
    {
        _percentualDiferimentoIbsImpostoMonofasico = percentualDiferimentoIbsImpostoMonofasico;
        return this;
    }
    
    public gMonoDifFacadeFactory SetarValorIbsMonofasicoDiferido(decimal valorIbsMonofasicoDiferido)
    {
        _valorIbsMonofasicoDiferido = valorIbsMonofasicoDiferido;
        return this;
    }
    
    public gMonoDifFacadeFactory SetarPercentualDiferimentoCbsImpostoMonofasico(decimal percentualDiferimentoCbsImpostoMonofasico)
    {
        _percentualDiferimentoCbsImpostoMonofasico = percentualDiferimentoCbsImpostoMonofasico;
        return this;
    }
    
    public gMonoDifFacadeFactory SetarValorCbsMonofasicoDiferido(decimal valorCbsMonofasicoDiferido)
    {
        _valorCbsMonofasicoDiferido = valorCbsMonofasicoDiferido;
        return this;
    }
    
    /// <summary>
    /// Arguments go in the constructor's order: IBS percentage, IBS amount, CBS percentage, CBS
    /// amount. All four are decimal, so swapping two of them would still compile.
    /// </summary>
    public IgMonoDifFacade Criar() => new gMonoDifFacade(_percentualDiferimentoIbsImpostoMonofasico, _valorIbsMonofasicoDiferido, _percentualDiferimentoCbsImpostoMonofasico, _valorCbsMonofasicoDiferido);
}
