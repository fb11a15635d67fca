/*
 * Holds one set of values made of a description, an address, two code strings each paired with a
 * boolean flag, and a start date. Strings start as string.Empty and the address as an
 * EnderecoDtoNull, and every reference-typed setter throws on null, so reads never give null.
 * DadosObraDtoNull, registered through KnownType for DataContract serialization, pins each getter
 * to an empty value. The file also carries DadosEventoDtoNull, an empty variant of DadosEventoDto.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
	[KnownType(typeof(DadosObraDtoNull))]
	public class DadosObraDto
	{
		private string descricaoObra = string.Empty;

		[AllowNull]
		public virtual string DescricaoObra
		{
			[return: AllowNull]
			get
			{
				return this.descricaoObra;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.DadosObraDto::DescricaoObra()' to null." );
				}

				this.descricaoObra = value;
			}
		}

		/// <summary>
		/// Starting with an EnderecoDtoNull instead of null lets callers read nested address fields
		/// without a null check; the setter below preserves that by refusing null.
		/// </summary>
		private EnderecoDto endereco = new MelriRa.Application.Main.Dto.Cadastros.Pessoas.EnderecoDtoNull();

		[AllowNull]
		public virtual EnderecoDto Endereco
		{
			[return: AllowNull]
			get
			{
				return this.endereco;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.EnderecoDto MelriRa.Application.Main.Dto.Movimentacoes.DadosObraDto::Endereco()' to null." );
				}

				this.endereco = value;
			}
		}

		private string cno = string.Empty;

		[AllowNull]
		public virtual string Cno
		{
			[return: AllowNull]
			get
			{
				return this.cno;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.DadosObraDto::Cno()' to null." );
				}

				this.cno = value;
			}
		}

		/// <summary>
		/// This flag is independent of Cno; nothing here clears Cno when the flag is set or checks
		/// the two against each other. The same holds for ArtNaoSeAplica and Art.
		/// </summary>
		public virtual bool CnoNaoSeAplica { get; set; }

		private string art = string.Empty;

		[AllowNull]
		public virtual string Art
		{
			[return: AllowNull]
			get
			{
				return this.art;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.DadosObraDto::Art()' to null." );
				}

				this.art = value;
			}
		}

		public virtual bool ArtNaoSeAplica { get; set; }

		public virtual DateTime DataInicio { get; set; } = DateTime.MinValue;
	}

	/// <summary>
	/// Overrides the four shown DadosEventoDto members with empty text and DateTime.MinValue dates.
	/// </summary>
	public class DadosEventoDtoNull : DadosEventoDto
	{
		[AllowNull]
		public override string IdEvento => string.Empty;
		
		[AllowNull]
		public override string DescricaoEvento => string.Empty;
		
		public override DateTime DataInicial => DateTime.MinValue;
		
		public override DateTime DataFinal => DateTime.MinValue;
	}

	public class DadosObraDtoNull : DadosObraDto
	{
		[AllowNull]
		public override string DescricaoObra => string.Empty;

		/// <summary>
		/// A new EnderecoDtoNull is built on every read, so two reads of Endereco return different
		/// objects, and changes made to one are not visible through the next.
		/// </summary>
		[AllowNull]
		public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.EnderecoDto Endereco => new MelriRa.Application.Main.Dto.Cadastros.Pessoas.EnderecoDtoNull();

		[AllowNull]
		public override string Cno => string.Empty;

		public override bool CnoNaoSeAplica => false;

		[AllowNull]
		public override string Art => string.Empty;

		public override bool ArtNaoSeAplica => false;

		public override DateTime DataInicio => DateTime.MinValue;
	}
}
