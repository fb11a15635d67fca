/*
 * CRFDto starts with an empty Numero and a UFDtoNull. CRFDtoNull's overridden getters discard any
 * set value and return empty text and a freshly built UFDtoNull on each read.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class CRFDtoNull : CRFDto
	{
		public override string Numero => string.Empty;
		public override UFDto Uf => new UFDtoNull();
	}

	[KnownType(typeof(CRFDtoNull))]
	public class CRFDto
	{
		private string _numero = string.Empty;
		public virtual string Numero
		{
			get => _numero;
			set => _numero = value;
		}
		private UFDto _uf = new UFDtoNull();
		public virtual UFDto Uf
		{
			get => _uf;
			set => _uf = value;
		}
	}
}
