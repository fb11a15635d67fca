/*
 * Holds one nutrition facts record for passing between layers: portion size and unit, a household
 * measure split into whole and fractional parts, energy, nutrient amounts, portions per package
 * and three high-content flags. These sit on top of the identity and version fields inherited from
 * EntityDto. A null-object subclass reports zero, empty or false for every one of these values, so
 * callers can hold it in place of a missing record instead of null.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;

namespace MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais
{
    /// <summary>
    /// Lets DataContractSerializer accept an InformacaoNutricionalDtoNull instance wherever this
    /// base type is declared, so the null object keeps its own type through serialization.
    /// </summary>
    [KnownType(typeof(InformacaoNutricionalDtoNull))]
    public class InformacaoNutricionalDto : EntityDto
    {
        /// <summary>
        /// Starts empty, and the Descricao setter throws ArgumentNullException on null, so
        /// Descricao never returns null on this class.
        /// </summary>
        private string _descricao = string.Empty;

        public virtual long Codigo { get; set; }
        public virtual string Descricao { get => _descricao; set => _descricao = value ?? throw new ArgumentNullException(nameof(value)); }
        public virtual int QuantidadePorcao { get; set; }
        public virtual UnidadePorcao UnidadePorcao { get; set; }
        public virtual int ParteInteiraMedidaCaseira { get; set; }
        public virtual ParteDecimalMedidaCaseira ParteDecimalMedidaCaseira { get; set; }
        /// <summary>
        /// New instances start at Unidades, the same value the null object reports for this
        /// property.
        /// </summary>
        public virtual MedidaCaseira MedidaCaseira { get; set; } = MedidaCaseira.Unidades;
        public virtual int ValorEnergetico { get; set; }
        public virtual decimal Carboidratos { get; set; }
        public virtual decimal Proteinas { get; set; }
        public virtual decimal GordurasTotais { get; set; }
        public virtual decimal GordurasSaturadas { get; set; }
        public virtual decimal GordurasTrans { get; set; }
        public virtual decimal FibraAlimentar { get; set; }
        public virtual decimal Sodio { get; set; }
        public virtual decimal AcucaresTotais { get; set; }
        public virtual decimal AcucaresAdicionados { get; set; }
        public virtual decimal Lactose { get; set; }
        public virtual decimal Galactose { get; set; }
        public virtual int PorcoesPorEmbalagem { get; set; }
        public virtual bool CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem { get; set; }
        public virtual bool AltoEmAcucarAdicionado { get; set; }
        public virtual bool          AltoEmGorduraSaturada               { get; set; }
        public virtual bool          AltoEmSodio                         { get; set; }

        /// <summary>
        /// Prepares the record to be stored as new by blanking the id and setting Versao from the
        /// local clock's tick count as a TimeSpan. That value is the time elapsed since the start
        /// of year 1, so a later call gives a larger value unless the clock moves back.
        /// </summary>
        public void LimparId()
        {
            Id = string.Empty;
            Versao = TimeSpan.FromTicks(DateTime.Now.Ticks);
        }
    }

    /// <summary>
    /// Each override replaces only the getter and returns a constant. The inherited setters still
    /// run, including the null check on Descricao, but what they store is never read back through
    /// these properties. Because Versao and Id are overridden too, LimparId has no visible effect
    /// on this type.
    /// </summary>
    public class InformacaoNutricionalDtoNull : InformacaoNutricionalDto
    {
        public override long Codigo { get => 0; }
        public override string Descricao { get => string.Empty; }
        public override int QuantidadePorcao { get => 0; }
        public override UnidadePorcao UnidadePorcao { get => UnidadePorcao.Gramas; }
        public override int ParteInteiraMedidaCaseira { get => 0; }
        public override ParteDecimalMedidaCaseira ParteDecimalMedidaCaseira { get => ParteDecimalMedidaCaseira.Zero; }
        public override MedidaCaseira MedidaCaseira { get => MedidaCaseira.Unidades; }
        public override int ValorEnergetico { get => 0; }
        public override decimal Carboidratos { get => decimal.Zero; }
        public override decimal Proteinas { get => decimal.Zero; }
        public override decimal GordurasTotais { get => decimal.Zero; }
        public override decimal GordurasSaturadas { get => decimal.Zero; }
        public override decimal GordurasTrans { get => decimal.Zero; }
        public override decimal FibraAlimentar { get => decimal.Zero; }
        public override decimal Sodio { get => decimal.Zero; }
        public override decimal AcucaresTotais { get => decimal.Zero; }
        public override decimal AcucaresAdicionados { get => decimal.Zero; }
        public override decimal Lactose { get => decimal.Zero; }
        public override decimal Galactose { get => decimal.Zero; }
        public override int PorcoesPorEmbalagem { get => 0; }
        public override bool CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem { get => false; }
        public override bool AltoEmAcucarAdicionado { get => false; }
        public override bool AltoEmGorduraSaturada { get => false; }
        public override bool AltoEmSodio { get => false; }
        public override TimeSpan Versao { get => TimeSpan.Zero; }
        public override string Id { get => string.Empty; }
        public override DateTime DataInclusao { get => DateTime.MinValue; }
        public override bool Ativo { get => false; }
    }
}
