/*
 * Holds a Crc, a CnpjContabilidade and a panel permission flag. ContabilistaDtoNull's getters
 * ignore assignments and always return a new CRCDtoNull, empty text and false.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class ContabilistaDtoNull : ContabilistaDto
	{
		public override string CnpjContabilidade => string.Empty;
		public override CRCDto Crc => new CRCDtoNull();
		public override bool PermitirPainelZenrizoContabil => false;
	}

	[KnownType(typeof(ContabilistaDtoNull))]
	public class ContabilistaDto
	{
		private CRCDto _crc = new CRCDtoNull();
		public virtual CRCDto Crc
		{
			get => _crc;
			set => _crc = value;
		}
		private string _cnpjContabilidade = string.Empty;
		public virtual string CnpjContabilidade
		{
			get => _cnpjContabilidade;
			set => _cnpjContabilidade = value;
		}
		/// <summary>
		/// A plain instance defaults to true, unlike the null object, which always reads false.
		/// </summary>
		public virtual bool PermitirPainelZenrizoContabil { get; set; } = true;
	}
}
