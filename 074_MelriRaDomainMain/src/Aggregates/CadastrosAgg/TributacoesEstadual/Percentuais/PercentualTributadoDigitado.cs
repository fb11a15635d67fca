/*
 * Holds ICMS values for a taxed situation whose amounts are supplied directly rather than
 * computed. The constructor copies each argument into a property with a protected setter, and
 * nothing in the class derives one value from another. The base-calculation percentage is fixed at
 * 100. The related item is attached afterwards through SetarItem, so it stays null until that
 * call.
 */
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoDigitado : IGrupoIcms00, IPercentualTributado, IPercentualDigitado, IPercentual, IPercentualIcms
    {
        #region Propriedades

        #region Campos

        /// <summary>
        /// Null after either constructor; only SetarItem assigns it, and no shown member reads it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        #endregion Campos

        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }
        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }
        /// <summary>
        /// Always 100 and has no setter, so the base of calculation is the full amount and the
        /// constructor takes no value for it.
        /// </summary>
        public virtual decimal PercentualBaseCalculo
        {
            get { return 100M; }
        }
        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// The parameter is typed ITributado while the property holds any ISituacaoTributaria, so
        /// this constructor admits only that narrower type. Amounts are stored as given, with no
        /// recomputation: for example, Valor is not derived from ValorBaseCalculo and
        /// PercentualIcms.
        /// </summary>
        public PercentualTributadoDigitado(ITributado situacaoTributaria, OrigemMercadoria origemMercadoria, ObjectId operacaoFiscalReferencia, string observacao, bool enviarCodigoBeneficioFiscal, decimal valorBaseCalculo, decimal valor, ModalidadeBaseCalculo modalidadeBaseCalculo, decimal percentualIcms, decimal percentualFundoCombatePobrezaInterno, decimal valorFundoCombatePobrezaInterno, string codigoBeneficioFiscalUf)
        {
            SituacaoTributaria = situacaoTributaria;
            OrigemMercadoria = origemMercadoria;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            ValorBaseCalculo = valorBaseCalculo;
            Valor= valor;
            ModalidadeBaseCalculo = modalidadeBaseCalculo;
            PercentualIcms = percentualIcms;
            PercentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            ValorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        #endregion Construtores

        #region Metodos

        #region Publicos

        /// <summary>
        /// Replaces any item set before, and passing null clears it.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;
        }

        #endregion Publicos

        #endregion Metodos

        /// <summary>
        /// Leaves decimals at zero, strings null and the flag false, while PercentualBaseCalculo
        /// still returns 100.
        /// </summary>
        public PercentualTributadoDigitado()
        {

        }
    }
}
