/*
 * Abstract entry-side base over PISCOFINS that adds no members, giving the entry PIS/COFINS
 * variants one shared parent type.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public abstract class PISCOFINSEntrada : PISCOFINS
    {
        public PISCOFINSEntrada()
        {
            
        }
    }
}
