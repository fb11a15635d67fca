/*
 * Holds the NFC-e form of a PBM fiscal document: the number kept by the base class plus serie and
 * chave de acesso. Its constructor is internal, and DocumentoFiscalPbm.Build calls it for the NfcE
 * movement type. The setters are protected, so only subclasses can change the values after
 * construction.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms
{
	public class NotaFiscalConsumidorEletronicaPbm : DocumentoFiscalPbm
	{
		private string serie;
		private string chaveAcesso;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NotaFiscalConsumidorEletronicaPbm(long documentoFiscalNumero, string serie, string chaveAcesso) : base(documentoFiscalNumero)
		{
			Serie = serie;
			ChaveAcesso = chaveAcesso;
		}

		public virtual string Serie
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return serie;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				serie = value;
			}
		}

		public virtual string ChaveAcesso
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return chaveAcesso;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				chaveAcesso = value;
			}
		}

		/// <summary>
		/// Tipo do documento fiscal.
		/// </summary>
		public override string Tipo
		{
			// Computed from the NfcE enum description each time rather than stored.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return HelperEnum.RetornarDescricao(TipoMovimentacao.NfcE);
			}
		}
	}
}
