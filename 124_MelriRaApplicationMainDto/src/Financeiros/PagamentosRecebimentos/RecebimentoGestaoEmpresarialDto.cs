/*
 * Concrete receipt row that adds fiscal document name, interest, fine, fee, formatted nosso
 * número, and an anticipation flag and date to the shared base fields. The two new strings use the
 * same null-rejecting setters and throwing getters, backed by fields that start empty. Numbers
 * start at zero, Antecipado starts false and DataAntecipacao starts at DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
	/// <summary>
	/// This registers the null-object subclass so data contract serialization can resolve it when
	/// the declared type is this class.
	/// </summary>
	[KnownType(typeof(RecebimentoGestaoEmpresarialDtoNull))]
	[Serializable]
	public class RecebimentoGestaoEmpresarialDto : PagamentoRecebimentoGestaoEmpresarialDto
	{
		#region Propriedades Públicas

		public virtual string PessoaDocumentoFiscalNome { get => pessoaDocumentoFiscalNome ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoGestaoEmpresarialDto::PessoaDocumentoFiscalNome()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoGestaoEmpresarialDto::PessoaDocumentoFiscalNome()' to null."); pessoaDocumentoFiscalNome = value; } } 
		/// <summary>
		/// Juro, Multa and ValorTaxa are stored as given. Nothing here adds them into Valor or
		/// ValorTotal.
		/// </summary>
		public virtual decimal Juro { get; set; }
		public virtual decimal Multa { get; set; }
		public virtual decimal ValorTaxa { get; set; }
		public virtual string NossoNumeroFormatado { get => nossoNumeroFormatado ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoGestaoEmpresarialDto::NossoNumeroFormatado()' is null."); set { if (value == null) throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoGestaoEmpresarialDto::NossoNumeroFormatado()' to null."); nossoNumeroFormatado = value; } } 
		/// <summary>
		/// Antecipado and DataAntecipacao are set independently. The DTO does not keep a true flag
		/// paired with a non-MinValue date.
		/// </summary>
		public virtual bool Antecipado { get; set; } = false;
		public virtual DateTime DataAntecipacao { get; set; } = DateTime.MinValue;
		private string pessoaDocumentoFiscalNome = string.Empty;
		private string nossoNumeroFormatado = string.Empty;

		#endregion Propriedades Públicas
	}
}
