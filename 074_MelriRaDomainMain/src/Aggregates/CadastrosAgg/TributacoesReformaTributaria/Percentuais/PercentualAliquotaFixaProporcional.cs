/*
 * Ties a proportional fixed-rate tax situation to the shared reform-tax percentage base, adding
 * only a typed constructor and a cached line item. The main constructor hands every argument to
 * PercentualReformaTributaria unchanged. SetarItem lets the base handle the item before keeping
 * its own reference, so Item is null until SetarItem runs.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MongoDB.Bson;
    using System.Runtime.CompilerServices;

    public class PercentualAliquotaFixaProporcional :
        PercentualReformaTributaria,
        IGrupoIbsCbs221
    {
        /// <summary>
        /// Holds the last item passed to SetarItem. Both constructors leave it null, and subclasses
        /// can read it directly.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;
        
        /// <summary>
        /// Taking IAliquotaFixaProporcional limits callers to that situation kind. If the object
        /// does not also implement ISituacaoTributariaReformaTributaria, the explicit cast throws
        /// InvalidCastException at runtime; a null argument passes through as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualAliquotaFixaProporcional(
            IAliquotaFixaProporcional situacaoTributaria,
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
        /// Passing base.ToString() through "{0}" returns the base text unchanged, except that a
        /// null from the base becomes an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() => string.Format("{0}", base.ToString());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base runs first; if it throws, Item keeps its previous value.
            base.SetarItem(item);

            this.Item = item;
        }

        #region + Construtores para automapper
        /// <summary>
        /// Leaves the base at its parameterless defaults and Item null, for tooling that creates
        /// the object before filling it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualAliquotaFixaProporcional() : base() { }
        #endregion
    }
}
