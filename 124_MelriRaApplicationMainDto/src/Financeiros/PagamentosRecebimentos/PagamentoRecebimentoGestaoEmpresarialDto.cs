/*
 * Abstract base holding the fields shared by payment and receipt rows: document, dates, amounts,
 * person, account and cost-centre texts, status, user and notes. Every string property and
 * Situacao follows one pattern. The setter rejects null with ArgumentNullException, and the getter
 * throws InvalidOperationException if its backing field is null. The backing fields start as
 * string.Empty or a SituacaoDtoNull, so a freshly built instance reads empty values instead of
 * throwing. Dates start at DateTime.MinValue and numbers at zero. Subclasses override the virtual
 * properties to change or pin these values.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
	/// <summary>
	/// The KnownType entries let data contract serialization handle a value declared as this
	/// abstract type whose runtime type is one of the two listed subclasses. Any further subclass
	/// sent through such a contract has to be listed here too, or deserialization cannot resolve
	/// it.
	/// </summary>
	[KnownType(typeof(PagamentoGestaoEmpresarialDto))]
	[KnownType(typeof(RecebimentoGestaoEmpresarialDto))]
	[Serializable]
	public abstract class PagamentoRecebimentoGestaoEmpresarialDto : EntityDto
	{
		#region Propriedades Públicas

		/// <summary>
		/// The setter accepts an empty string but throws on null, so clear the value with
		/// string.Empty. The getter's throw can only fire if the backing field becomes null without
		/// passing through this setter.
		/// </summary>
		public virtual string Documento { get => documento ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Documento()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Documento()' to null."); documento = value; } } 
		/// <summary>
		/// There is no initializer, so a new instance reports 0.
		/// </summary>
		public virtual int Ordem { get; set; }
		/// <summary>
		/// A new instance reports DateTime.MinValue here until a real date is assigned. Code that
		/// reads this property sees that value, not null, when no date was set.
		/// </summary>
		public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Unlike its neighbours this property is not virtual, so subclasses cannot override it. It
		/// follows the same null rules: it defaults to empty and rejects null on set.
		/// </summary>
		public string UltimoHistoricoToText { get => ultimoHistoricoToText ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::UltimoHistoricoToText()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::UltimoHistoricoToText()' to null."); ultimoHistoricoToText = value; } } 
		public virtual string Descricao { get => descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Descricao()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Descricao()' to null."); descricao = value; } } 
		/// <summary>
		/// It defaults to DateTime.MinValue, the same as DataEmissao.
		/// </summary>
		public virtual DateTime DataVencimento { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Valor and ValorTotal are independent auto-properties. Nothing here derives one from the
		/// other, so whoever fills the DTO must set both.
		/// </summary>
		public virtual decimal Valor { get; set; }
		public virtual decimal ValorTotal { get; set; }
		public virtual string EspeciePagamentoDescricao { get => especiePagamentoDescricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::EspeciePagamentoDescricao()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::EspeciePagamentoDescricao()' to null."); especiePagamentoDescricao = value; } } 
		/// <summary>
		/// PessoaNome and PessoaNomeFantasia are separate strings, and both start empty. An unset
		/// fantasy name reads as "", not null.
		/// </summary>
		public virtual string PessoaNome { get => pessoaNome ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PessoaNome()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PessoaNome()' to null."); pessoaNome = value; } } 
		public virtual string PessoaNomeFantasia { get => pessoaNomeFantasia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PessoaNomeFantasia()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PessoaNomeFantasia()' to null."); pessoaNomeFantasia = value; } } 
		/// <summary>
		/// This property holds already formatted text. The DTO does not format or validate it.
		/// </summary>
		public virtual string PessoaCpfCnpjFormatado { get => pessoaCpfCnpjFormatado ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PessoaCpfCnpjFormatado()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PessoaCpfCnpjFormatado()' to null."); pessoaCpfCnpjFormatado = value; } } 
		public virtual string ContaDescricao { get => contaDescricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::ContaDescricao()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::ContaDescricao()' to null."); contaDescricao = value; } } 
		public virtual string CentroCustoToText { get => centroCustoToText ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::CentroCustoToText()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::CentroCustoToText()' to null."); centroCustoToText = value; } } 
		public virtual string PlanoContaToText { get => planoContaToText ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PlanoContaToText()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::PlanoContaToText()' to null."); planoContaToText = value; } } 
		/// <summary>
		/// This is the only non-string guarded property. It starts as a SituacaoDtoNull instance,
		/// so a reader can use Situacao without a null check. Assigning null throws
		/// ArgumentNullException, so to reset it assign a new SituacaoDtoNull.
		/// </summary>
		public virtual SituacaoDto Situacao { get => situacao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.SituacaoDto MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Situacao()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.SituacaoDto MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Situacao()' to null."); situacao = value; } } 
		/// <summary>
		/// A new instance reports DateTime.MinValue and a ValorQuitacao of 0. These two defaults
		/// are what a reader sees when no settlement data was filled in.
		/// </summary>
		public virtual DateTime DataQuitacao { get; set; } = DateTime.MinValue;
		public virtual decimal ValorQuitacao { get; set; }
		public virtual string NomeUsuario { get => nomeUsuario ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::NomeUsuario()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::NomeUsuario()' to null."); nomeUsuario = value; } } 
		public virtual string Observacao { get => observacao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Observacao()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoGestaoEmpresarialDto::Observacao()' to null."); observacao = value; } } 
		/// <summary>
		/// These initializers are what keep the throwing getters quiet on a new object. Removing
		/// any of them would make that property's getter throw InvalidOperationException until a
		/// value is set.
		/// </summary>
		private string documento = string.Empty;
		private string ultimoHistoricoToText = string.Empty;
		private string descricao = string.Empty;
		private string especiePagamentoDescricao = string.Empty;
		private string pessoaNome = string.Empty;
		private string pessoaNomeFantasia = string.Empty;
		private string pessoaCpfCnpjFormatado = string.Empty;
		private string contaDescricao = string.Empty;
		private string centroCustoToText = string.Empty;
		private string planoContaToText = string.Empty;
		/// <summary>
		/// Each DTO instance gets its own SituacaoDtoNull object, created when the field
		/// initializer runs.
		/// </summary>
		private SituacaoDto situacao = new SituacaoDtoNull();
		private string nomeUsuario = string.Empty;
		private string observacao = string.Empty;

		#endregion Propriedades Públicas

		#region Construtores

		/// <summary>
		/// The constructor is protected and the class is abstract, so only subclasses can build an
		/// instance. It chains to EntityDto's parameterless constructor.
		/// </summary>
		protected PagamentoRecebimentoGestaoEmpresarialDto() : base() { }

		#endregion Construtores
	}
}
