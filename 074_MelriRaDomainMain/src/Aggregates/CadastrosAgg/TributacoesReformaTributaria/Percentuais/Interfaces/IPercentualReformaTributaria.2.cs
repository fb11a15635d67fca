/*
 * Reform base contract: situação tributária, fiscal operation ObjectId, an observation, a Gravou
 * flag, the IbsCbs classification, a donation indicator, and the incentive-area group with its
 * generation flag, plus SetarItem for an IItemDocumentoAuxiliar.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public partial interface IPercentualReformaTributaria
    {
        ISituacaoTributariaReformaTributaria SituacaoTributaria { get; }

        ObjectId OperacaoFiscalReferencia { get; }

        string Observacao { get; }

        bool Gravou { get; }

        void SetarItem(IItemDocumentoAuxiliar item);

        ClassificacaoTributariaIbsCbs ClassificacaoTributariaIbsCbs { get; }

        bool IndicadorDeDoacao { get; }

        /// <summary>
        /// This bool sits beside GrupoOperacoesAreasIncentivadas; the contract does not say whether
        /// the group is filled when the flag is false.
        /// </summary>
        bool GerarGrupoOperacoesAreasIncentivadas { get; }

        GrupoOperacoesAreasIncentivadas GrupoOperacoesAreasIncentivadas { get; }
    }
}
