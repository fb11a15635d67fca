/*
 * Collects fiscal document data through a fluent builder and turns it into a concrete document
 * chosen by movement type. Criar starts an empty instance, the Com methods fill its fields in any
 * order and return that same instance, and Build reads the stored movement type to pick which
 * subclass to construct. The builder itself is not the result.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms
{
	public class DocumentoFiscalPbm
	{
		private int numeroSequencialEcf;
		private TipoMovimentacao tipoMovimentacao;
		private string numeroFabricacaoEcf;
		private string serie;
		private string chaveAcesso;
		private long numero;
		private readonly string tipo;

		/// <summary>
		/// Reachable only through Criar, so outside code starts a builder there; fields stay at
		/// their defaults until the Com methods set them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DocumentoFiscalPbm()
		{
		}

		/// <summary>
		/// Used by subclasses to set the shared number when Build constructs them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected DocumentoFiscalPbm(long numero)
		{
			Numero = numero;
		}

		/// <summary>
		/// Número do documento fiscal.
		/// </summary>
		public virtual long Numero
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return numero; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set { numero = value; }
		}

		/// <summary>
		/// Tipo do documento fiscal.
		/// </summary>
		public virtual string Tipo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return tipo; }
		}

		/// <summary>
		/// Each Com method overwrites one field and returns this, so calls chain and a later call
		/// for the same field wins.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocumentoFiscalPbm ComNumero(long numero)
		{
			Numero = numero;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocumentoFiscalPbm ComNumeroSequencialEcf(int numeroSequencialEcf)
		{
			this.numeroSequencialEcf = numeroSequencialEcf;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocumentoFiscalPbm ComNumeroFabricacaoEcf(string numeroFabricacaoEcf)
		{
			this.numeroFabricacaoEcf = numeroFabricacaoEcf;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocumentoFiscalPbm ComSerie(string serie)
		{
			this.serie = serie;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocumentoFiscalPbm ComChaveAcesso(string chaveAcesso)
		{
			this.chaveAcesso = chaveAcesso;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocumentoFiscalPbm ComTipoMovimentacao(TipoMovimentacao tipoMovimentacao)
		{
			this.tipoMovimentacao = tipoMovimentacao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DocumentoFiscalPbm Criar()
		{
			return new DocumentoFiscalPbm();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocumentoFiscalPbm Build()
		{
			TipoMovimentacao tipoAtual = tipoMovimentacao;

			// Only the movement type selects the subclass, and fields that type does not take are
			// dropped. For example, ComSerie is ignored for a cupom fiscal.
			// ComTipoMovimentacao(NfcE).ComSerie(s).ComChaveAcesso(c).Build() yields a
			// NotaFiscalConsumidorEletronicaPbm carrying Numero, s and c.
			if (tipoAtual == TipoMovimentacao.CupomFiscal)
				return new CupomFiscalPbm(Numero, numeroSequencialEcf, numeroFabricacaoEcf);

			if (tipoAtual == TipoMovimentacao.NfcE)
				return new NotaFiscalConsumidorEletronicaPbm(Numero, serie, chaveAcesso);

			if (tipoAtual == TipoMovimentacao.CupomFiscalEletronico)
				return new CupomFiscalEletronicoPbm(Numero, chaveAcesso);

			// Any other movement type ends here with an exception naming its description.
			throw new Exception(string.Format("{0} não implementado", HelperEnum.RetornarDescricao(tipoMovimentacao)));
		}
	}
}
