/*
 * Municipal ISS contract: exposes the CST, the exigibility and incentive indicators, an operation
 * reference, rates and values for CSLL, INSS, CPP and IRRF, and flags for netting them out; it
 * also takes an IItemDocumentoAuxiliar through SetarItem or for a reform-tax addition.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using JetBrains.Annotations;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public interface IISS
    {
        CSTISS CstIss { get; }

        IndicadorExigibilidade IndicadorExigibilidade { get; }

        /// <summary>
        /// The int form here and the bool returned by ObterIndicadorIncentivoFiscal are separate
        /// members, and the contract does not tie their values together.
        /// </summary>
        int IndicadorIncentivoFiscal{ get; }

        ObjectId OperacaoFiscalReferencia { get; }

        void SetarItem(IItemDocumentoAuxiliar item);

        /// <summary>
        /// Restates object.ToString, so every class already satisfies it.
        /// </summary>
        string ToString();

        decimal AliquotaCsll { get; }
        decimal ValorCsll { get; }
        decimal AliquotaInss { get; }
        decimal AliquotaCpp { get; }
        decimal ValorCpp { get; }
        decimal ValorInss { get; }
        TipoTributacaoIss TipoTributacaoIss { get; }
        NaturezaTributacaoIss NaturezaTributacaoIss { get; }
        bool ObterIndicadorIncentivoFiscal();
        bool AbaterValorCsllDoTotalLiquido { get; }
        string NumeroProcesso { get; }
        decimal PercentualSimplesNacional { get; }
        bool TruncarValorImposto { get; }
        decimal PercentualIrrf { get; }
        decimal ValorDispensaIrrf { get; }
        decimal ValorIrrf { get; }
        bool AbaterValorIrrfDoTotalLiquido { get; }
        void AdicionarImpostoReformaTributaria(IItemDocumentoAuxiliar item);
        TipoImunidade TipoImunidade { get; }
    }
}
