/*
 * Models a tax-reform percentage whose tax situation must be an exemption, enforced by the
 * IIsencao constructor parameter. All constructor arguments go unchanged to
 * PercentualReformaTributaria. The only added behaviour is keeping the item passed to SetarItem in
 * a field of its own.
 */
#region

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

#endregion

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;

public class PercentualIsencao : PercentualReformaTributaria, IGrupoIbsCbs400, IPercentualReformaTributariaDigitado,
    IPercentualReformaTributaria, IPercentualEstornoCredito
{
    /// <summary>
    /// Stays null until SetarItem is called, so subclass code reading it earlier must handle null.
    /// </summary>
    protected IItemDocumentoAuxiliar Item = null;

    /// <summary>
    /// Adds no logic of its own: all nine arguments are forwarded to the base constructor in the
    /// same order.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PercentualIsencao(IIsencao situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao,
        ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao,
        decimal valorIbsASerEstornado, decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas,
        GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas) :
        base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs,
            indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas,
            grupoOperacoesAreasIncentivadas)
    {
    }

    /// <summary>
    /// Leaves all state to the base parameterless constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PercentualIsencao()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        // Gives exactly the base text, because formatting it with "{0}" adds nothing.
        return string.Format("{0}", base.ToString());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetarItem(IItemDocumentoAuxiliar item)
    {
        // The base handles the item first, and only then is it stored locally.
        base.SetarItem(item);
        Item = item;
    }
}
