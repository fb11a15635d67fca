/*
 * Carries a product's stock rotation figures as plain decimal quantities and totals, with no logic
 * linking them. RotatividadeDtoNull answers zero from every getter.
 * ProdutoServicoEmpresaOutrasInformacoesDto puts it in its Rotatividade property until a real
 * value is assigned. KnownType lets a DataContractSerializer accept the null subclass wherever a
 * RotatividadeDto is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(RotatividadeDtoNull))]
    public class RotatividadeDto
    {
        #region Propriedades
        /// <summary>
        /// Every property is virtual so the null subclass can override it. An unset property on the
        /// base class also reads as 0, the decimal default.
        /// </summary>
        public virtual decimal QuantidadeEntrada { get; set; }
        public virtual decimal QuantidadeSaida { get; set; }
        public virtual decimal QuantidadeInicial { get; set; }
        public virtual decimal QuantidadeSaldo { get; set; }
        public virtual decimal TotalEntrada { get; set; }
        public virtual decimal TotalSaida { get; set; }
        public virtual decimal TotalSaldo { get; set; }
        public virtual decimal QuantidadeReservada { get; set; }
        public virtual decimal QuantidadeSaidaCombustivel { get; set; }
        public virtual decimal QuantidadeRetornoCombustivel { get; set; }
        public virtual decimal QuantidadeComposicao { get; set; }
        public virtual decimal QuantidadeReservadaProducao { get; set; }
        public virtual decimal QuantidadeProduzida { get; set; }
        public virtual decimal QuantidadeMateriaPrima { get; set; }
        public virtual decimal QuantidadeRetornoProducao { get; set; }
        public virtual decimal QuantidadeDesmontada { get; set; }
        public virtual decimal QuantidadeAjustadaEntrada { get; set; }
        public virtual decimal QuantidadeAjustadaSaida { get; set; }
        #endregion
    }

    #region Nulos
    /// <summary>
    /// Only the getters are overridden, so the setters are inherited. Assigning to an instance
    /// stores the value in the base backing field, yet reading it still gives zero. To hold real
    /// figures, replace the instance with a RotatividadeDto.
    /// </summary>
    public class RotatividadeDtoNull : RotatividadeDto
    {
        #region Propriedades
        public override decimal QuantidadeEntrada { get { return decimal.Zero; } }
        public override decimal QuantidadeSaida { get { return decimal.Zero; } }
        public override decimal QuantidadeInicial { get { return decimal.Zero; } }
        public override decimal QuantidadeSaldo { get { return decimal.Zero; } }
        public override decimal TotalEntrada { get { return decimal.Zero; } }
        public override decimal TotalSaida { get { return decimal.Zero; } }
        public override decimal TotalSaldo { get { return decimal.Zero; } }
        public override decimal QuantidadeReservada { get { return decimal.Zero; } }
        public override decimal QuantidadeSaidaCombustivel { get { return decimal.Zero; } }
        public override decimal QuantidadeRetornoCombustivel { get { return decimal.Zero; } }
        public override decimal QuantidadeComposicao { get { return decimal.Zero; } }
        public override decimal QuantidadeReservadaProducao { get { return decimal.Zero; } }
        public override decimal QuantidadeProduzida { get { return decimal.Zero; } }
        public override decimal QuantidadeMateriaPrima { get { return decimal.Zero; } }
        public override decimal QuantidadeRetornoProducao { get { return decimal.Zero; } }
        public override decimal QuantidadeDesmontada { get { return decimal.Zero; } }
        public override decimal QuantidadeAjustadaEntrada { get { return decimal.Zero; } }
        public override decimal QuantidadeAjustadaSaida { get { return decimal.Zero; } }
        #endregion
    }
    #endregion
}
