/*
 * Ties a uniform-rate taxed situation to the shared reform-tax percentage base, adding only a
 * typed constructor and a cached line item. The constructor forwards all nine arguments to
 * PercentualReformaTributaria without checking them. SetarItem lets the base process the item
 * before storing it here, so any code reading Item must run after SetarItem.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MongoDB.Bson;
    using System.Runtime.CompilerServices;

    public class PercentualTributadoAliquotaUniforme :
        PercentualReformaTributaria,
        IGrupoIbsCbs010
    {
        /// <summary>
        /// Reference to the item given to SetarItem. It is null after construction and is replaced
        /// on each later call.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;
        
        /// <summary>
        /// The parameter type ITributadoAliquotaUniforme narrows what callers may pass. The
        /// explicit cast to ISituacaoTributariaReformaTributaria fails with InvalidCastException if
        /// the object lacks that interface, and a null argument reaches the base as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoAliquotaUniforme(
            ITributadoAliquotaUniforme situacaoTributaria,
            ObjectId operacaoFiscalReferencia,
            string observacao,
            ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs,
            bool indicadorDeDoacao,
            decimal valorIbsASerEstornado,
            decimal valorCbsASerEstornado,
            bool gerarGrupoOperacoesAreasIncentivadas,
            GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas)
            : base(
                (ISituacaoTributariaReformaTributaria)situacaoTributaria,
                operacaoFiscalReferencia,
                observacao,
                classificacaoTributariaIbsCbs,
                indicadorDeDoacao,
                valorIbsASerEstornado,
                valorCbsASerEstornado,
                gerarGrupoOperacoesAreasIncentivadas,
                grupoOperacoesAreasIncentivadas)
        {
        }

        /// <summary>
        /// Returns base.ToString() as it is, because "{0}" adds no text; a null from the base comes
        /// out as an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() => string.Format("{0}", base.ToString());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base call comes before the assignment, so a base exception leaves Item at its
            // earlier value.
            base.SetarItem(item);

            this.Item = item;
        }

        #region + Construtores para automapper
        /// <summary>
        /// Parameterless path that sets no fields of its own, so Item stays null until SetarItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoAliquotaUniforme() : base() { }
        #endregion
    }
}
