/*
 * Stores, in the MovimentosConta collection, one CreditoDebito value booked against a
 * ContaReferencia and an EmpresaReferencia, with plan and cost-centre codes. The protected
 * constructor checks and fills the stored fields, then passes search terms to the base entity; the
 * parameterless one does none of this. The Preencher methods resolve PlanoConta, Conta and
 * CentroCusto from lists the caller supplies, and those objects are kept out of serialization.
 * Reconciliation is not stored as a flag: it is read from the last entry in Historicos, which
 * Conciliar and Desconciliar append to.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
	using MelriRa.Domain.Core;
	using MelriRa.Domain.Core.Events;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
	using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
	using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
	using MelriRa.Domain.Main.Events.FinanceirosEv;
	using MelriRa.Infrastructure.Crosscutting.Attribute;
	using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MelriRa.Infrastructure.Data.Core.Interfaces;
	using MongoDB.Bson;
	using System;
	using System.Collections.Generic;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
	using System.Linq;
	using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
	using MelriRa.Domain.Main.Resources;
	using MelriRa.Infrastructure.Crosscutting.Report.ViewModels.LancamentosMovimentoConta;

	/// <summary>
	/// The compound index is not unique, so several entries may share the same company, account and
	/// competence date.
	/// </summary>
	[CollectionNameAttribute("MovimentosConta")]
	[CompoundIndex("EmpresaReferencia_1_ContaReferencia_1_DataHoraCompetencia_1", new string[] { "EmpresaReferencia", "ContaReferencia", "DataHoraCompetencia" }, Unique = false)]
	public class MovimentoConta : Entity, IEntityEmpresa
	{
		public virtual string Origem
		{
			// Returns the runtime type name, so a subclass instance reports its own class name.
			get { return this.GetType().Name; }
		}

		public virtual string Historico { get; protected set; }
		public virtual int Codigo { get; protected set; }
		public virtual string Descricao { get; protected set; }
		public virtual string Documento { get; protected set; }
		public virtual CreditoDebito CreditoDebito { get; protected set; }
		public virtual MongoDB.Bson.ObjectId ContaReferencia { get; protected set; }
		public virtual string PlanoContaCodigo { get; protected set; }
		public virtual string CentroCustoCodigo { get; protected set; }
		public virtual DateTime DataHoraCompetencia { get; protected set; }
		public virtual PropriedadeRural PropriedadeRural { get; protected set; }
		public virtual TipoDocumento TipoDocumento { get; protected set; }
		public virtual TipoLancamento TipoLancamento { get; protected set; }

		[Index("EmpresaReferencia")]
		public virtual MongoDB.Bson.ObjectId EmpresaReferencia { get; protected set; }

		public virtual bool Conciliado
		{
			get
			{
				// This is false for a null or empty history. For example, Conciliar followed by
				// Desconciliar gives false, because only the latest entry counts.
				return Historicos?.LastOrDefault()?.Is<HistoricoConciliado>() ?? false;
			}
		}

		public virtual IEnumerable<Historico> Historicos { get; protected set; }

		// Replaces the whole collection instead of merging into it, and returns this for chaining.
		public virtual MovimentoConta SetarHistoricos(IEnumerable<Historico> historicos)
		{
			this.Historicos = historicos;
			return this;
		}

		public virtual IEnumerable<string> HistoricosToText
		{
			get
			{
				// Yields null when Historicos is null; otherwise the projection is lazy and
				// reflects the collection when enumerated.
				return Historicos?.Select(x => x.ToHistorico);
			}
		}

		public virtual SaldoConta ObterSaldo()
		{
			// Reads CreditoDebito.Valor, which only the protected constructor guarantees is set.
			return new SaldoConta(this.ContaReferencia, this.EmpresaReferencia, CreditoDebito.Valor);
		}

		public virtual void SetarHistorico(string historico)
		{
			this.Historico = historico;
		}

		public virtual PlanoConta PlanoConta { get; protected set; }
		public virtual Conta Conta { get; protected set; }
		public virtual CentroCusto CentroCusto { get; protected set; }

		// Follows the ShouldSerialize<Property> pattern that supporting serializers check;
		// returning false keeps PlanoConta out of the output, as the two methods below do for
		// Conta and CentroCusto.
		public virtual bool ShouldSerializePlanoConta()
		{
			return false;
		}

		public virtual bool ShouldSerializeConta()
		{
			return false;
		}

		public virtual bool ShouldSerializeCentroCusto()
		{
			return false;
		}

		public virtual MovimentoConta PreencherPlanoConta(IEnumerable<PlanoConta> planosConta)
		{
			// Takes the first plan whose CodigosUnico contains PlanoContaCodigo and asks it for
			// that code through Obter; if no plan matches, the result is null.
			this.PlanoConta = planosConta.FirstOrDefault(x => x.CodigosUnico.Contains(this.PlanoContaCodigo))?.Obter(this.PlanoContaCodigo);
			return this;
		}

		public virtual MovimentoConta PreencherConta(IEnumerable<Conta> contas)
		{
			// Matches on Id against ContaReferencia and leaves Conta null when none is found.
			this.Conta = contas.FirstOrDefault(x => x.Id == this.ContaReferencia);
			return this;
		}

		public virtual MovimentoConta PreencherCentroCusto(IEnumerable<CentroCusto> centrosCusto)
		{
			this.CentroCusto = centrosCusto.FirstOrDefault(x => x.CodigosUnico.Contains(this.CentroCustoCodigo))?.Obter(this.CentroCustoCodigo);
			return this;
		}

		#region Constructors

		// All properties stay at their defaults and no argument checks run.
		public MovimentoConta()
		{
		}

		protected MovimentoConta(string descricao, string documento, CreditoDebito creditoDebito, ObjectId empresaReferencia, ObjectId contaReferencia, string planoContaCodigo, string centroCustoCodigo, DateTime dataHoraCompetencia, PropriedadeRural propriedadeRural, TipoDocumento tipoDocumento, TipoLancamento tipoLancamento, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
			: base(ativo, versao, id)
		{
			// These checks run before any field is assigned, and each message names the field and
			// GetType().Name. The four strings must have a length of at least 1, neither ObjectId
			// may be default or empty, and DateTime.MinValue is rejected; propriedadeRural,
			// tipoDocumento and tipoLancamento are not checked.
			AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "descricao", GetType().Name));
			AssertionConcern.AssertArgumentLength(documento, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "documento", GetType().Name));
			AssertionConcern.AssertArgumentNotNull(creditoDebito, string.Format(Messages.exception_NaoPodeSerNulo, "creditoDebito", GetType().Name));
			AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
			AssertionConcern.AssertArgumentFalse(contaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Conta", GetType().Name));
			AssertionConcern.AssertArgumentLength(planoContaCodigo, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "PlanoConta", GetType().Name));
			AssertionConcern.AssertArgumentLength(centroCustoCodigo, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "CentroCusto", GetType().Name));
			AssertionConcern.AssertArgumentNotEquals(dataHoraCompetencia, DateTime.MinValue, string.Format(Messages.exception_Invalido, "dataHoraCompetencia", GetType().Name));

			Descricao = descricao;
			Documento = documento;
			CreditoDebito = creditoDebito;
			EmpresaReferencia = empresaReferencia;
			DataHoraCompetencia = dataHoraCompetencia;
			ContaReferencia = contaReferencia;
			PlanoContaCodigo = planoContaCodigo;
			CentroCustoCodigo = centroCustoCodigo;
			
			PropriedadeRural = propriedadeRural;
			TipoDocumento = tipoDocumento;
			TipoLancamento = tipoLancamento;

			// Split() with no arguments splits on whitespace, so "Venda de milho" adds three
			// terms, and consecutive spaces add empty ones.
			AdicionarInformacaoPesquisa(Descricao.Split());

			// This must follow the assignment of CreditoDebito, because it reads
			// CreditoDebito.Valor.
			AdicionarValorInformacaoPesquisa();
		}

		#endregion Constructors

		#region Actions

		public virtual MovimentoConta AdicionarValorInformacaoPesquisa()
		{
			this.AdicionarInformacaoPesquisa(CreditoDebito.Valor.FormatarCampoValor(2, 0, false));
			return this;
		}

		public virtual void Adicionar()
		{
			// Only raises the event carrying this instance; no state changes here.
			DomainEvent.Raise(new AdicionouMovimentoContaEvent(this));
		}

		public virtual void Atualizar()
		{
			DomainEvent.Raise(new AtualizouMovimentoContaEvent(this));
		}

		public virtual void Conciliar(string nomeUsuario, string observacao = null)
		{
			// Nothing checks the current state first, so repeated calls add repeated entries.
			this.AdicionarHistorico(CriarHistoricoConciliado(nomeUsuario, observacao));
		}

		public virtual void Desconciliar(string nomeUsuario, string observacao = null)
		{
			this.AdicionarHistorico(CriarHistoricoDesconciliado(nomeUsuario, observacao));
		}

		public virtual void AdicionarHistorico(Historico historico)
		{
			// Existing entries are copied into a new list before appending, so a list obtained
			// earlier from Historicos does not see the new entry.
			Historicos = new List<Historico>(Historicos.ToListEmptyWhenNull())
			{
				historico
			};
		}

		// Being protected virtual lets a subclass supply the entry that Conciliar appends.
		protected virtual HistoricoConciliado CriarHistoricoConciliado(string nomeUsuario, string observacao = null)
		{
			return new HistoricoConciliado(nomeUsuario, observacao);
		}

		protected virtual HistoricoDesconciliado CriarHistoricoDesconciliado(string nomeUsuario, string observacao = null)
		{
			return new HistoricoDesconciliado(nomeUsuario, observacao);
		}

		#endregion Actions
	}
}
