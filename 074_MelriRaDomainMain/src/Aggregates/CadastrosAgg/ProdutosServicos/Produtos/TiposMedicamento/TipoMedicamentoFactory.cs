/*
 * Turns an integer code into a medicine type: 1 is similar, 2 is generic, 3 is ethical or brand.
 */
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.TiposMedicamento
{
    public class TipoMedicamentoFactory
    {
        public virtual TipoMedicamento Criar(int codigo)
        {
            switch (codigo)
            {
                case 1: return new Similar();
                case 2: return new Generico();
                case 3: return new EticoOuMarca();
                // Unknown codes return null, so callers get no default type.
                default: return null;
            }
        }
    }
}
