/*
 * Turns an integer code into a medicine packaging unit, either a box or a bottle.
 */
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.UnidadesMedidaMedicamento
{
    public class UnidadeMedidaMedicamentoFactory
    {
        public virtual UnidadeMedidaMedicamento Criar(int codigoUnidadeMedida)
        {
            switch (codigoUnidadeMedida)
            {
                case 1: return new Caixa();
                case 2: return new Frasco();
                // Any code other than 1 or 2 returns null, so callers have to check for it.
                default: return null;
            }
        }
    }
}
