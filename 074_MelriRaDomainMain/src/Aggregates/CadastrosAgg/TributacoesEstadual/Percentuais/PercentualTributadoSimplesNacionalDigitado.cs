/*
 * Holds the typed-in ICMS values for a Simples Nacional taxed item: tax situation, goods origin,
 * reference fiscal operation, note, benefit-code flag and code, credit value and percentage. The
 * full constructor fills every value at once, and setters are protected, so outside code can
 * change only the percentage, through AplicarPercentualSimplesNacional, and the item link, through
 * SetarItem.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoSimplesNacionalDigitado : IGrupoIcmsSn101, IPercentualSimplesNacional, IPercentualDigitado, IPercentual
    {

        #region Atributos fechados
        /// <summary>
        /// Set only by SetarItem; it stays null until that is called.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;
        #endregion

        #region Construtores
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoSimplesNacionalDigitado(ITributadoSimplesNacional situacaoTributaria,
            OrigemMercadoria origemMercadoria, ObjectId operacaoFiscalReferencia, string observacao,
            bool enviarCodigoBeneficioFiscal, decimal valorCreditoSimplesNacional, decimal percentualSimplesNacional, string codigoBeneficioFiscalUf)
        {
            // The parameter is typed ITributadoSimplesNacional but is stored in an
            // ISituacaoTributaria property, so the getter no longer exposes the narrower type.
            SituacaoTributaria = situacaoTributaria;

            OrigemMercadoria = origemMercadoria;

            OperacaoFiscalReferencia = operacaoFiscalReferencia;

            Observacao = observacao;

            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;

            ValorCreditoSimplesNacional = valorCreditoSimplesNacional;

            // Stored without the greater-than-zero check that AplicarPercentualSimplesNacional
            // enforces, so this path accepts zero or negative values.
            PercentualSimplesNacional = percentualSimplesNacional;

            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        /// <summary>
        /// Leaves every property at its type default, such as null strings and zero decimals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoSimplesNacionalDigitado()
        {
        }
        #endregion
        #region Propriedades

        public virtual ISituacaoTributaria SituacaoTributaria { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual OrigemMercadoria OrigemMercadoria { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual ObjectId OperacaoFiscalReferencia { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual string Observacao { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual bool EnviarCodigoBeneficioFiscal { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual decimal ValorCreditoSimplesNacional { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual decimal PercentualSimplesNacional { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual string CodigoBeneficioFiscalUf { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        #endregion
        #region Métodos
        #region Abertos

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Replaces any earlier item and takes null without a check.
            Item = item;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AplicarPercentualSimplesNacional(decimal percentual)
        {
            // Rejects zero and negatives: 0 fails, while 0.01 passes. GetType().Name gives the
            // runtime type, so a subclass reports its own name in the message.
            AssertionConcern.AssertArgumentFalse(percentual <= decimal.Zero, string.Format(Resources.Messages.exception_Invalido, "PercentualSimplesNacional", GetType().Name));

            // Reached only once the assertion passes, so a failed call leaves the previous
            // percentage in place.
            PercentualSimplesNacional = percentual;
        }
        #endregion
        #endregion
    }
}
