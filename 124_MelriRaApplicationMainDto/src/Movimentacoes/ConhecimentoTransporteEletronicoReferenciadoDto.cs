/*
 * Holds a flat set of values for one referenced record, a number, a total, an issue timestamp and
 * several text fields, as a BaseDto-derived data object. Each string property is backed by a field
 * that starts as string.Empty, and its setter throws ArgumentNullException on null, so reads from
 * an ordinary instance never give null. The companion Null subclass overrides every getter with a
 * constant empty value. The KnownType attribute lets a DataContract serializer accept that
 * subclass wherever this type is declared.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
	[KnownType(typeof(ConhecimentoTransporteEletronicoReferenciadoDtoNull))]
	public class ConhecimentoTransporteEletronicoReferenciadoDto : BaseDto
	{
		public virtual long Numero { get; set; }

		/// <summary>
		/// Starting at string.Empty rather than null keeps the getter's result non-null even before
		/// the first assignment.
		/// </summary>
		private string serie = string.Empty;

		[AllowNull]
		public virtual string Serie
		{
			[return: AllowNull]
			get
			{
				return this.serie;
			}
			set
			{
				// Rejecting null here keeps the backing field non-null for good; to clear the
				// value, assign string.Empty instead.
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ConhecimentoTransporteEletronicoReferenciadoDto::Serie()' to null." );
				}

				this.serie = value;
			}
		}

		/// <summary>
		/// DateTime.MinValue equals default(DateTime), so this initializer only makes the unset
		/// value explicit.
		/// </summary>
		public virtual DateTime DataHoraEmissao { get; set; } = DateTime.MinValue;

		private string nomeTomador = string.Empty;

		[AllowNull]
		public virtual string NomeTomador
		{
			[return: AllowNull]
			get
			{
				return this.nomeTomador;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ConhecimentoTransporteEletronicoReferenciadoDto::NomeTomador()' to null." );
				}

				this.nomeTomador = value;
			}
		}

		private string municipioTomador = string.Empty;

		[AllowNull]
		public virtual string MunicipioTomador
		{
			[return: AllowNull]
			get
			{
				return this.municipioTomador;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ConhecimentoTransporteEletronicoReferenciadoDto::MunicipioTomador()' to null." );
				}

				this.municipioTomador = value;
			}
		}

		private string bairroTomador = string.Empty;

		[AllowNull]
		public virtual string BairroTomador
		{
			[return: AllowNull]
			get
			{
				return this.bairroTomador;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ConhecimentoTransporteEletronicoReferenciadoDto::BairroTomador()' to null." );
				}

				this.bairroTomador = value;
			}
		}

		private string nomeEmpresa = string.Empty;

		[AllowNull]
		public virtual string NomeEmpresa
		{
			[return: AllowNull]
			get
			{
				return this.nomeEmpresa;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ConhecimentoTransporteEletronicoReferenciadoDto::NomeEmpresa()' to null." );
				}

				this.nomeEmpresa = value;
			}
		}

		private string conhecimentoTransporteEletronicoReferencia = string.Empty;

		[AllowNull]
		public virtual string ConhecimentoTransporteEletronicoReferencia
		{
			[return: AllowNull]
			get
			{
				return this.conhecimentoTransporteEletronicoReferencia;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ConhecimentoTransporteEletronicoReferenciadoDto::ConhecimentoTransporteEletronicoReferencia()' to null." );
				}

				this.conhecimentoTransporteEletronicoReferencia = value;
			}
		}

		public virtual decimal Total { get; set; }
	}

	/// <summary>
	/// Only getters are overridden, so the inherited setters still run on this type. Assigning "A1"
	/// to Serie stores it in the base field, yet Serie still reads string.Empty, and assigning null
	/// still throws.
	/// </summary>
	public class ConhecimentoTransporteEletronicoReferenciadoDtoNull : ConhecimentoTransporteEletronicoReferenciadoDto
	{
		/// <summary>
		/// With zero numbers, empty strings and DateTime.MinValue, every read matches a freshly
		/// constructed base instance that was never filled; only the runtime type differs.
		/// </summary>
		public override decimal Total => decimal.Zero;

		public override long Numero => 0L;

		[AllowNull]
		public override string Serie => string.Empty;

		[AllowNull]
		public override string ConhecimentoTransporteEletronicoReferencia => string.Empty;

		public override DateTime DataHoraEmissao => DateTime.MinValue;

		[AllowNull]
		public override string NomeTomador => string.Empty;

		[AllowNull]
		public override string MunicipioTomador => string.Empty;

		[AllowNull]
		public override string BairroTomador => string.Empty;

		[AllowNull]
		public override string NomeEmpresa => string.Empty;
	}
}
