/*
 * Holds settings for an EFPH export: entry and exit history identifiers, inventory generation
 * options and the file type. A Null subclass overrides every property getter with a constant. Each
 * constant matches the base default, so a Null instance reads exactly like a freshly built
 * EfphDto, except that it never reflects later assignments.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
	[KnownType(typeof(EfphDtoNull))]
    public class EfphDto
	{
		private string _historicoIdentificadorEntrada = string.Empty;
		private string _historicoIdentificadorSaida = string.Empty;

		public virtual string HistoricoIdentificadorEntrada
        {
            get { return _historicoIdentificadorEntrada; }
            set { _historicoIdentificadorEntrada = value; }
        }

        public virtual string HistoricoIdentificadorSaida
        {
            get { return _historicoIdentificadorSaida; }
            set { _historicoIdentificadorSaida = value; }
        }

        public virtual DateTime DataInventario { get; set; } = DateTime.MinValue;

		public virtual MotivoInventarioSpedFiscal MotivoInventario { get; set; } = MotivoInventarioSpedFiscal.FimPeriodo;

		/// <summary>
		/// No initializer, so inventory generation stays off until set.
		/// </summary>
		public virtual bool GerarInventario { get; set; }
        /// <summary>
        /// This defaults to ValorDeCompra, whereas FortesFiscalDto defaults its
        /// ValorEscriturarInventario to ValorDeVenda.
        /// </summary>
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; set; } = ValorEscriturarInventario.ValorDeCompra;

        public virtual TipoArquivoEfph TipoArquivo { get; set; } = TipoArquivoEfph.Entradas;
    }

    /// <summary>
    /// Only getters are overridden, so a write goes to the inherited backing field or auto-property
    /// and is never seen through these properties.
    /// </summary>
    public class EfphDtoNull : EfphDto
    {
        public override bool GerarInventario { get { return false; } }

        public override DateTime DataInventario { get { return DateTime.MinValue; } }

        public override MotivoInventarioSpedFiscal MotivoInventario { get { return MotivoInventarioSpedFiscal.FimPeriodo; } }

        public override string HistoricoIdentificadorEntrada { get { return string.Empty; } }

        public override string HistoricoIdentificadorSaida { get { return string.Empty; } }

        public override ValorEscriturarInventario ValorEscriturarInventario { get { return ValorEscriturarInventario.ValorDeCompra; } }

        public override TipoArquivoEfph TipoArquivo { get { return TipoArquivoEfph.Entradas; } }
    }
}
