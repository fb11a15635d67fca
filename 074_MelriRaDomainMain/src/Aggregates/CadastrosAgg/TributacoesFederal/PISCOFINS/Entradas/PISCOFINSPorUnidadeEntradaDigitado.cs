/*
 * Holds entry amounts for tax charged per unit: quantity, value per unit and resulting value, read
 * through the quantity-group interfaces.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSPorUnidadeEntradaDigitado : PISCOFINSEntrada, IPISCOFINSPorUnidade, IGrupoPisCofinsQtde, IGrupoPisCofinsOutrQuantidade
    {
        /// <summary>
        /// Nothing here derives Valor from Quantidade and ValorUnidade, so the three values are
        /// stored independently of each other.
        /// </summary>
        public virtual decimal Quantidade { get; protected set; }
        public virtual decimal ValorUnidade { get; protected set; }
        public virtual decimal Valor { get; protected set; }

        public PISCOFINSPorUnidadeEntradaDigitado()
        {   
           
        }
    }
}
