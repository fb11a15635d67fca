/*
 * Wraps a gMonoReten group of five decimals: qBCMonoReten, adRemIBSReten, vIBSMonoReten,
 * adRemCBSReten and vCBSMonoReten. The factory collects them through chained Setar methods, each
 * of which overwrites the previous value and returns the same factory. Criar passes the values to
 * the facade's constructor, which builds the group immediately. The facade can be given to
 * gIBSCBSMonoFacadeFactory.SetarIgMonoRetenFacade, and gIBSCBSMonoFacade then reads the group once
 * through Obter<gMonoReten>() and keeps a reference to it.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;

public class gMonoRetenFacade : IgMonoRetenFacade
{
    private readonly gMonoReten _gMonoReten;

    public gMonoRetenFacade(
        decimal quantidadeTributadaSujeitaRetencaoMonofasia, 
        decimal percentualAdRemIbsSujeitaRetencaoMonofasia, 
        decimal valorIbsMonofasicoSujeitaRetencao, 
        decimal percentualAdRemCbsSujeitaRetencaoMonofasia, 
        decimal valorCbsMonofasicoSujeitaRetencao)
    {
        // Values are copied in as given with no range checks, so zero or negative quantities and
        // amounts pass through unchanged.
        _gMonoReten = new gMonoReten
        {
            qBCMonoReten = quantidadeTributadaSujeitaRetencaoMonofasia,
            adRemIBSReten = percentualAdRemIbsSujeitaRetencaoMonofasia,
            vIBSMonoReten = valorIbsMonofasicoSujeitaRetencao,
            adRemCBSReten = percentualAdRemCbsSujeitaRetencaoMonofasia,
            vCBSMonoReten = valorCbsMonofasicoSujeitaRetencao
        };
    }

    /// <summary>
    /// T_gMonoReten is only a type parameter. For example, Obter&lt;gMonoReten&gt;() returns the
    /// stored group, while an unrelated class type yields null.
    /// </summary>
    public T_gMonoReten Obter<T_gMonoReten>() where T_gMonoReten : class => _gMonoReten as T_gMonoReten;
}

public class gMonoRetenFacadeFactory
{
    /// <summary>
    /// Each field defaults to 0, so calling Criar with no setters gives a group whose five fields
    /// are all 0.
    /// </summary>
    private decimal _quantidadeTributadaSujeitaRetencaoMonofasia;
    private decimal _percentualAdRemIbsSujeitaRetencaoMonofasia;
    private decimal _valorIbsMonofasicoSujeitaRetencao;
    private decimal _percentualAdRemCbsSujeitaRetencaoMonofasia;
    private decimal _valorCbsMonofasicoSujeitaRetencao;
    
    /// <summary>
    /// Setters can be called in any order, and a repeated call keeps only the latest value.
    /// </summary>
    public gMonoRetenFacadeFactory SetarQuantidadeTributadaSujeitaRetencaoMonofasia(decimal quantidadeTributadaSujeitaRetencaoMonofasia)
    {
        _quantidadeTributadaSujeitaRetencaoMonofasia = quantidadeTributadaSujeitaRetencaoMonofasia;
        return this;
    }

    public gMonoRetenFacadeFactory SetarPercentualAdRemIbsSujeitaRetencaoMonofasia(decimal percentualAdRemIbsSujeitaRetencaoMonofasia)
    {
        _percentualAdRemIbsSujeitaRetencaoMonofasia = percentualAdRemIbsSujeitaRetencaoMonofasia;
        return this;
    }

    public gMonoRetenFacadeFactory SetarValorIbsMonofasicoSujeitaRetencao(decimal valorIbsMonofasicoSujeitaRetencao)
    {
        _valorIbsMonofasicoSujeitaRetencao = valorIbsMonofasicoSujeitaRetencao;
        return this;
    }

    public gMonoRetenFacadeFactory SetarPercentualAdRemCbsSujeitaRetencaoMonofasia(decimal percentualAdRemCbsSujeitaRetencaoMonofasia)
    {
        _percentualAdRemCbsSujeitaRetencaoMonofasia = percentualAdRemCbsSujeitaRetencaoMonofasia;
        return this;
    }

    public gMonoRetenFacadeFactory SetarValorCbsMonofasicoSujeitaRetencao(decimal valorCbsMonofasicoSujeitaRetencao)
    {
        _valorCbsMonofasicoSujeitaRetencao = valorCbsMonofasicoSujeitaRetencao;
        return this;
    }

    /// <summary>
    /// Arguments follow the constructor's order of quantity, IBS rate, IBS amount, CBS rate, CBS
    /// amount, the same order gMonoRetFacade uses. A new facade and group are made on each call.
    /// </summary>
    public IgMonoRetenFacade Criar() => new gMonoRetenFacade(
            _quantidadeTributadaSujeitaRetencaoMonofasia,
            _percentualAdRemIbsSujeitaRetencaoMonofasia, 
            _valorIbsMonofasicoSujeitaRetencao, 
            _percentualAdRemCbsSujeitaRetencaoMonofasia,
            _valorCbsMonofasicoSujeitaRetencao);
}
