/*
 * Holds a quantity and a unit price as a mutable pair of decimals, both set by the constructor and
 * writable afterwards.
 */
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
   public class QuantidadeEPrecoUnitario
    {
        public QuantidadeEPrecoUnitario(decimal quantidade, decimal precoUnitario)
        {
            Quantidade = quantidade;
            PrecoUnitario = precoUnitario;
        }

        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
    }
}
