/*
 * Holds a Codigo, a Descricao and an IsRegimeNormal flag. RegimeTributarioDtoNull's getters ignore
 * assignments and always return 0, empty text and false.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class RegimeTributarioDtoNull : RegimeTributarioDto
	{
		public override int Codigo => 0;
		public override string Descricao => string.Empty;
		public override bool IsRegimeNormal => false;

		public RegimeTributarioDtoNull()
		{
		}
	}

	[KnownType(typeof(RegimeTributarioDtoNull))]
	public class RegimeTributarioDto
	{
		/// <summary>
		/// A plain instance also starts at Codigo 0 and false, so before any assignment only its
		/// type sets it apart from the null object.
		/// </summary>
		public virtual int Codigo { get; set; }
		private string _descricao = string.Empty;
		public virtual string Descricao
		{
			get => _descricao;
			set => _descricao = value;
		}
		public virtual bool IsRegimeNormal { get; set; }
	}
}
