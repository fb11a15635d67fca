/*
 * Holds a state tax percentage entry built from an INaoTributado tax situation, passing that
 * situation, the reference fiscal operation, goods origin, note and fiscal benefit code settings
 * to the Percentual base, and remembers the item it is applied to.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais {
    public class PercentualNaoTributado : Percentual, IPercentualNaoTributado {
        /// <summary>
        /// Null until SetarItem runs. It is protected so subclasses can read the attached item.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualNaoTributado(INaoTributado situacaoTributaria, ObjectId operacaoFiscalReferencia, OrigemMercadoria origemMercadoria, string observacao, bool enviarCodigoBeneficioFiscal, string codigoBeneficioFiscalUf)
            : base(situacaoTributaria, operacaoFiscalReferencia, origemMercadoria, observacao, enviarCodigoBeneficioFiscal, codigoBeneficioFiscalUf) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliarProduto item) {
            // Kept locally before the base receives the same item.
            Item = item;
            base.SetarItem(item);
        }

        #region IF NÃO FOR MAPEADO NÃO TENER CONSTRUTOR SEM PARAMETROS
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualNaoTributado() {
        }
        #endregion
    }
}
