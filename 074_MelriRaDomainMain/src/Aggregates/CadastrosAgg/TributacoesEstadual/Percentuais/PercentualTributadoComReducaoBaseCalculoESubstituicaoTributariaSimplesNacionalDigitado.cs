/*
 * Stores one ICMS tax percentage record for a Simples Nacional situation that combines base
 * reduction with tax substitution, holding rates, bases and amounts exactly as passed in. The full
 * constructor copies every argument into a property, and apart from PercentualMvaValido no member
 * derives one value from another. SetarItem later attaches the record to an item document line and
 * pushes the substitution amount into that item's tax totals. AplicarPercentualSimplesNacional is
 * the only method that changes a rate after construction, and it checks the new value.
 */
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// Implements many percentage interfaces so callers can read the same stored values through
    /// whichever view they need. Every setter is protected, so only this class hierarchy can change
    /// state.
    /// </summary>
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalDigitado : IGrupoIcmsSn900, IPercentualInterno, IPercentualSubstituicaoTributaria, IPercentualDigitado, IPercentual, IPercentualIcms, IPercentualTributado, IPercentualSimplesNacional, IPercentualReducaoBaseCalculo, IPercentualReducaoBaseCalculoSubstituicaoTributaria
    {
        /// <summary>
        /// Null until SetarItem runs, and assigned nowhere else.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;
        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }
        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }
        public virtual decimal ValorBaseCalculoSt { get; protected set; }
        public virtual decimal ValorSt { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual decimal ValorCreditoSimplesNacional { get; protected set; }
        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }
        public virtual decimal PercentualBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualMva { get; protected set; }
        /// <summary>
        /// Yields the MVA only when the substitution base mode code is 4, and otherwise 0. For
        /// example, code 4 with PercentualMva 40 gives 40, while code 5 with the same MVA gives 0.
        /// </summary>
        public virtual decimal PercentualMvaValido => this.ModalidadeBaseCalculoSt.Codigo == 4 ? this.PercentualMva : 0;
        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }
        public virtual decimal PercentualReducaoBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualReducaoBaseCalculo { get; protected set; }
        public virtual decimal PercentualSimplesNacional { get; protected set; }
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        /// <summary>
        /// Adds the tax to the item before keeping a reference to it. Each call adds the amount
        /// again, and nothing here checks whether this record was already attached.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The same sum goes to both the general tax total and the IcmsRedutorBc reform entry.
            // For example, ValorSt 12.50 plus ValorFundoCombatePobrezaStInterno 1.00 adds 13.50 to
            // each. A null item throws here, so Item stays unassigned.
            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
            item.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.IcmsRedutorBc, (ValorSt + ValorFundoCombatePobrezaStInterno));
            // Assigned only after both additions have succeeded.
            Item = item;
        }

        public virtual void AplicarPercentualSimplesNacional(decimal percentual)
        {
            // Zero or negative rates fail the assertion, whose message names the property and the
            // runtime type. For example, 0 and -1 fail, while 0.01 passes and is stored.
            AssertionConcern.AssertArgumentFalse(percentual <= 0, string.Format(Messages.exception_Invalido, "PercentualSimplesNacional", GetType().Name));
            PercentualSimplesNacional = percentual;
        }

        /// <summary>
        /// Copies each value as given without any check. Unlike AplicarPercentualSimplesNacional,
        /// this accepts a zero or negative percentualSimplesNacional. The situation argument has a
        /// narrower interface type than the ISituacaoTributaria property it is stored in.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalDigitado(ITributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional situacaoTributaria, OrigemMercadoria origemMercadoria, ObjectId operacaoFiscalReferencia, string observacao, bool enviarCodigoBeneficioFiscal, decimal valorBaseCalculoSt, decimal valorSt, decimal valorBaseCalculo, decimal valor, decimal valorCreditoSimplesNacional, ModalidadeBaseCalculo modalidadeBaseCalculo, ModalidadeBaseCalculoST modalidadeBaseCalculoSt, decimal percentualIcms, decimal percentualBaseCalculoSt, decimal percentualMva, decimal percentualInterno, decimal percentualBaseCalculo, decimal percentualReducaoBaseCalculoSt, decimal percentualReducaoBaseCalculo, decimal percentualSimplesNacional, decimal percentualFundoCombatePobrezaInterno, decimal percentualFundoCombatePobrezaStInterno, decimal valorFundoCombatePobrezaInterno, decimal valorFundoCombatePobrezaStInterno, decimal valorBaseCalculoFundoCombatePobrezaStInterno, string codigoBeneficioFiscalUf)
        {
            SituacaoTributaria = situacaoTributaria;
            OrigemMercadoria = origemMercadoria;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            ValorSt = valorSt;
            ValorBaseCalculo = valorBaseCalculo;
            Valor = valor;
            ValorCreditoSimplesNacional = valorCreditoSimplesNacional;
            ModalidadeBaseCalculo = modalidadeBaseCalculo;
            ModalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
            PercentualIcms = percentualIcms;
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            PercentualMva = percentualMva;
            PercentualInterno = percentualInterno;
            PercentualBaseCalculo = percentualBaseCalculo;
            PercentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            ValorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
            PercentualFundoCombatePobrezaStInterno = percentualFundoCombatePobrezaStInterno;
            ValorFundoCombatePobrezaStInterno = valorFundoCombatePobrezaStInterno;
            ValorBaseCalculoFundoCombatePobrezaStInterno = valorBaseCalculoFundoCombatePobrezaStInterno;
            PercentualReducaoBaseCalculoSt = percentualReducaoBaseCalculoSt;
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            PercentualSimplesNacional = percentualSimplesNacional;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        /// <summary>
        /// Leaves every property at its default: decimals are 0, strings and references are null,
        /// and the ObjectId and flag take their type defaults. Item also stays null until SetarItem
        /// is called.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalDigitado()
        {
        }
    }
}
