/*
 * Holds a set of ICMS tax-substitution percentages and amounts that the caller supplies already
 * worked out, so nothing here computes a tax. The full constructor copies every value in one step.
 * The parameterless constructor leaves all properties at their defaults. Setters are protected, so
 * after construction only this class or a subclass can change a value. SetarItem passes the
 * substitution total to a document item and then keeps a reference to that item.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	/// <summary>
	/// One object serves every implemented interface, so each of those views reads the same stored
	/// values.
	/// </summary>
	public class PercentualSubstituicaoTributariaDigitado : IGrupoIcms30, IPercentualInterno, IPercentualSubstituicaoTributaria, IPercentualDigitado, IPercentual, IPercentualIcms, IGrupoIcmsSn202IcmsSn203
	{
		#region Contrutores

		/// <summary>
		/// Arguments are stored as given, with no checks. Note that valorBaseCalculo goes to
		/// ValorBaseCalculoSt and valorSubstituicaoTributaria goes to ValorSt.
		/// </summary>
		public PercentualSubstituicaoTributariaDigitado(ISituacaoTributaria situacaoTributaria,
														OrigemMercadoria origemMercadoria,
														ObjectId operacaoFiscalReferencia,
														string observacao,
														bool enviarCodigoBeneficioFiscal,
														ModalidadeBaseCalculoST modalidadeBaseCalculoSt,
														decimal percentualBaseCalculoSt,
														decimal percentualMva, decimal percentualInterno,
														decimal valorBaseCalculo, decimal valorSubstituicaoTributaria,
														decimal percentualFundoCombatePobrezaStInterno,
														decimal valorFundoCombatePobrezaStInterno,
														decimal percentualIcms,
														decimal valorBaseCalculoFundoCombatePobrezaStInterno,
														string codigoBeneficioFiscalUf)
		{
			SituacaoTributaria = situacaoTributaria;
			OrigemMercadoria = origemMercadoria;
			OperacaoFiscalReferencia = operacaoFiscalReferencia;
			Observacao = observacao;
			EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
			ModalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
			PercentualBaseCalculoSt = percentualBaseCalculoSt;
			PercentualMva = percentualMva;
			PercentualInterno = percentualInterno;
			ValorBaseCalculoSt = valorBaseCalculo;
			ValorSt = valorSubstituicaoTributaria;
			PercentualFundoCombatePobrezaStInterno = percentualFundoCombatePobrezaStInterno;
			ValorFundoCombatePobrezaStInterno = valorFundoCombatePobrezaStInterno;
			PercentualIcms = percentualIcms;
			ValorBaseCalculoFundoCombatePobrezaStInterno = valorBaseCalculoFundoCombatePobrezaStInterno;
			CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
		}

		/// <summary>
		/// Decimals stay zero and reference-typed properties stay null until a protected setter
		/// assigns them.
		/// </summary>
		public PercentualSubstituicaoTributariaDigitado()
		{
		}

		#endregion

		#region Propriedades

		/// <summary>
		/// Stays null until SetarItem runs, and only SetarItem assigns it.
		/// </summary>
		protected IItemDocumentoAuxiliarProduto Item;
		public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }
		public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }
		public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }
		public virtual string Observacao { get; protected set; }
		public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }
		public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
		public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }
		public virtual decimal ValorFundoCombatePobrezaStInterno { get; protected set; }
		public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; protected set; }
		public virtual decimal PercentualBaseCalculoSt { get; protected set; }
		public virtual decimal PercentualMva { get; protected set; }
		/// <summary>
		/// The MVA percentage takes effect only when the base-calculation modality code is 4. For
		/// example, with code 4 and PercentualMva 40 this returns 40, and with any other code it
		/// returns 0.
		/// </summary>
		public virtual decimal PercentualMvaValido => ModalidadeBaseCalculoSt.Codigo == 4
														? PercentualMva
														: decimal.Zero;

		public virtual decimal PercentualInterno { get; protected set; }
		public virtual decimal ValorBaseCalculoSt { get; protected set; }
		public virtual decimal ValorSt { get; protected set; }
		public virtual decimal PercentualIcms { get; protected set; }
		public virtual string CodigoBeneficioFiscalUf { get; protected set; }

		#endregion

		#region Métodos Públicos

		public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
		{
			// Adds the substitution value and the poverty-fund substitution value together. For
			// example, ValorSt 18 plus ValorFundoCombatePobrezaStInterno 2 passes 20.
			item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
			// Passes the same total a second time under the reform tax type Nenhum.
			item.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.Nenhum, ValorSt + ValorFundoCombatePobrezaStInterno);

			// The item is kept only after both calls. Nothing here stops a repeat call, which
			// would pass the total again.
			Item = item;
		}

		#endregion
	}
}
