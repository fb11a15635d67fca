/*
 * Ties a reduced uniform-rate taxed situation to the shared reform-tax percentage base, adding
 * only a typed constructor and a cached line item. All constructor arguments reach
 * PercentualReformaTributaria as given, apart from the situation, which is cast to the base
 * interface. SetarItem defers to the base first and then records the item, so Item is only set
 * after that call succeeds.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MongoDB.Bson;
    using System.Runtime.CompilerServices;

    public class PercentualTributadoAliquotaUniformeReduzida :
        PercentualReformaTributaria,
        IGrupoIbsCbs011
    {
        /// <summary>
        /// Last item received through SetarItem. It is null until then and is visible to
        /// subclasses.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;
        
        /// <summary>
        /// The ITributadoAliquotaUniformeReduzida parameter restricts which situations can be used.
        /// The explicit cast throws InvalidCastException if the object does not implement
        /// ISituacaoTributariaReformaTributaria; null is forwarded as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoAliquotaUniformeReduzida(
            ITributadoAliquotaUniformeReduzida situacaoTributaria,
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
        /// The "{0}" format adds nothing to base.ToString(), so the base text is returned, with a
        /// null turned into an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() => string.Format("{0}", base.ToString());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // Ordering matters: if the base rejects the item by throwing, the assignment below
            // never runs.
            base.SetarItem(item);

            this.Item = item;
        }

        #region + Construtores para automapper
        /// <summary>
        /// Creates the object without arguments, leaving the base defaults and a null Item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoAliquotaUniformeReduzida() : base() { }
        #endregion
    }
}
