/*
 * Turns an integer code from 1 to 8 into a pharmacotechnical unit object, such as an ampoule,
 * capsule, tablet or millilitre.
 */
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.UnidadesFarmacotecnica
{
    public class UnidadeFarmacotecnicaFactory
    {
        public virtual UnidadeFarmacotecnica Criar(int codigoUnidadeFarmacotecnica)
        {
            switch (codigoUnidadeFarmacotecnica)
            {
                case 1: return new Ampola();
                case 2: return new Capsula();
                case 3: return new Cartela();
                case 4: return new Comprimido();
                case 5: return new Dose();
                case 6: return new Mililitro();
                case 7: return new Refil();
                case 8: return new Tira();
                // Codes outside 1 to 8, including 0, return null and not a default unit, so
                // callers have to handle a missing unit.
                default: return null;
            }
        }
    }
}
