/*
 * Holds one refuelling record (nozzle, product, litres, start and end meter readings, price,
 * total, pump and tank) as a serializable DTO, paired with a null-object subclass that stands in
 * where no record exists. The KnownType attribute lets a data contract serializer accept that
 * subclass wherever AbastecimentoDto is declared.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (AbastecimentoDtoNull))]
    public class AbastecimentoDto : BaseDto
    {
        public virtual string Id { get; set; } = string.Empty;
        public virtual string IdBico { get; set; } = string.Empty;
        public virtual string IdProduto { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.MinValue marks an unset timestamp instead of null, since DateTime is a value
        /// type.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual int NumeroDoBicoNoSoftware { get; set; }
        public virtual decimal Litros { get; set; }
        public virtual decimal EncerranteInicial { get; set; }
        public virtual decimal EncerranteFinal { get; set; }
        public virtual decimal Preco { get; set; }
        public virtual decimal Total { get; set; }
        public virtual string DescricaoProduto { get; set; } = string.Empty;
        public virtual int NumeroDaBomba { get; set; }
        public virtual string NumeroDoTanque { get; set; } = string.Empty;
        public virtual bool ImpressoComprovantePista { get; set; }
    }

    /// <summary>
    /// Null object: each override is get-only, so the inherited setters still store values, but
    /// reads always return empty strings, zeros, false or DateTime.MinValue, and ToText returns an
    /// empty string.
    /// </summary>
    public class AbastecimentoDtoNull : AbastecimentoDto
    {
        public override string Id => string.Empty;
        public override string IdBico => string.Empty;
        public override string IdProduto => string.Empty;
        public override int NumeroDoBicoNoSoftware => 0;
        public override decimal Litros => decimal.Zero;
        public override decimal EncerranteInicial => decimal.Zero;
        public override decimal EncerranteFinal => decimal.Zero;
        public override decimal Preco => decimal.Zero;
        public override decimal Total => decimal.Zero;
        public override string ToText => string.Empty;
        public override string DescricaoProduto => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
        public override int NumeroDaBomba => 0;
        public override string NumeroDoTanque => string.Empty;
        public override bool ImpressoComprovantePista => false;
    }
}
