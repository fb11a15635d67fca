/*
 * Null-object receipt whose overridden getters return fixed empty strings, zeros, false and
 * DateTime.MinValue. Only the getters are overridden, so the inherited setters still store values,
 * but reads through these properties ignore them. Properties inherited unchanged from the abstract
 * base still behave normally.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
	public class RecebimentoGestaoEmpresarialDtoNull : RecebimentoGestaoEmpresarialDto
	{
		#region Propriedades Públicas

		/// <summary>
		/// The expression always yields string.Empty, so the guard never throws, and any assigned
		/// value is ignored on read.
		/// </summary>
		public override string PessoaDocumentoFiscalNome { get => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoGestaoEmpresarialDtoNull::PessoaDocumentoFiscalNome()' is null."); }

		/// <summary>
		/// Juro, Multa and ValorTaxa always read 0, whatever was assigned.
		/// </summary>
		public override decimal Juro { get { return decimal.Zero; } }

		public override decimal Multa { get { return decimal.Zero; } }

		public override decimal ValorTaxa { get { return decimal.Zero; } }

		public override string NossoNumeroFormatado { get => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoGestaoEmpresarialDtoNull::NossoNumeroFormatado()' is null."); }

		/// <summary>
		/// This always reads false, and DataAntecipacao below always reads DateTime.MinValue.
		/// </summary>
		public override bool Antecipado { get { return false; } }

		public override DateTime DataAntecipacao { get { return DateTime.MinValue; } }

		#endregion Propriedades Públicas
	}
}
