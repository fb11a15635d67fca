/*
 * Flat renegotiation row for a receipt. It has a string Id and carries person contact data,
 * amounts and a boleto flag, and it does not derive from EntityDto. Each string property rejects
 * null on set and throws on get if its field is null. The backing fields start empty, so a new
 * instance reads "" everywhere. NomeDocumentoToText builds a display label from PessoaNome and
 * CpfCnpjFormatado, choosing the format by whether the formatted document is empty.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
	/// <summary>
	/// There are no KnownType or Serializable attributes, unlike the receipt DTOs above. The class
	/// also has no explicit constructor, so it uses the public default one.
	/// </summary>
	public class RecebimentoRenegociacaoDto
	{
		#region Propriedades Públicas

		/// <summary>
		/// Id is a string and starts as "", not null. Assigning null throws ArgumentNullException.
		/// </summary>
		public string Id { get => id ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::Id()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::Id()' to null."); id = value; } } 
		public string Documento { get => documento ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::Documento()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::Documento()' to null."); documento = value; } } 
		/// <summary>
		/// Ordem starts at 0, and both dates below start at DateTime.MinValue.
		/// </summary>
		public int Ordem { get; set; }
		public DateTime DataEmissao { get; set; } = DateTime.MinValue;
		public string Descricao { get => descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::Descricao()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::Descricao()' to null."); descricao = value; } } 
		public DateTime DataVencimento { get; set; } = DateTime.MinValue;
		public string EmpresaNome { get => empresaNome ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::EmpresaNome()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::EmpresaNome()' to null."); empresaNome = value; } } 
		public string PessoaNome { get => pessoaNome ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::PessoaNome()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::PessoaNome()' to null."); pessoaNome = value; } } 
		public string PessoaReferencia { get => pessoaReferencia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::PessoaReferencia()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::PessoaReferencia()' to null."); pessoaReferencia = value; } } 
		/// <summary>
		/// This is the only virtual property in the class. A subclass override also changes which
		/// branch NomeDocumentoToText takes.
		/// </summary>
		public virtual string CpfCnpjFormatado { get => cpfCnpjFormatado ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::CpfCnpjFormatado()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::CpfCnpjFormatado()' to null."); cpfCnpjFormatado = value; } } 
		/// <summary>
		/// The contact fields are plain formatted strings with no validation here. Each defaults to
		/// "" and rejects null.
		/// </summary>
		public string EmailCobrancaPrincipal { get => emailCobrancaPrincipal ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::EmailCobrancaPrincipal()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::EmailCobrancaPrincipal()' to null."); emailCobrancaPrincipal = value; } } 
		public string TelefonePrincipal { get => telefonePrincipal ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::TelefonePrincipal()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::TelefonePrincipal()' to null."); telefonePrincipal = value; } } 
		public string TelefoneCelular { get => telefoneCelular ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::TelefoneCelular()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::TelefoneCelular()' to null."); telefoneCelular = value; } } 
		public string TelefoneWhatsapp { get => telefoneWhatsapp ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::TelefoneWhatsapp()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::TelefoneWhatsapp()' to null."); telefoneWhatsapp = value; } } 
		/// <summary>
		/// Juro, Multa, Valor, ValorTotal and ValorQuitacao are independent. Nothing here sums or
		/// checks them against each other.
		/// </summary>
		public decimal Juro { get; set; }
		public decimal Multa { get; set; }
		public decimal Valor { get; set; }
		public decimal ValorTotal { get; set; }
		public decimal ValorQuitacao { get; set; }
		/// <summary>
		/// IsBoleto starts false.
		/// </summary>
		public bool IsBoleto { get; set; }
		/// <summary>
		/// These initializers keep every guarded getter from throwing on a new instance. Removing
		/// one makes its getter throw until the property is set.
		/// </summary>
		private string id = string.Empty;
		private string documento = string.Empty;
		private string descricao = string.Empty;
		private string empresaNome = string.Empty;
		private string pessoaNome = string.Empty;
		private string pessoaReferencia = string.Empty;
		private string cpfCnpjFormatado = string.Empty;
		private string emailCobrancaPrincipal = string.Empty;
		private string telefonePrincipal = string.Empty;
		private string telefoneCelular = string.Empty;
		private string telefoneWhatsapp = string.Empty;

		/// <summary>
		/// This is a read-only label with no backing field, rebuilt on each read from PessoaNome
		/// and CpfCnpjFormatado.
		/// </summary>
		public string NomeDocumentoToText
		{
			get
			{
				// Because CpfCnpjFormatado's getter never returns null, only the empty case skips
				// this branch. Example: with PessoaNome "N" and CpfCnpjFormatado "C", the result
				// is "N - C". string.Format never returns null, so the guard does not fire.
				if (!string.IsNullOrEmpty(CpfCnpjFormatado)) return string.Format("{0} - {1}", PessoaNome, CpfCnpjFormatado) ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::NomeDocumentoToText()' is null.");
				// When no formatted document is present, only the name is returned. It may be ""
				// if PessoaNome was never set.
				return PessoaNome ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoRenegociacaoDto::NomeDocumentoToText()' is null.");
			}
		}

		#endregion Propriedades Públicas
	}
}
