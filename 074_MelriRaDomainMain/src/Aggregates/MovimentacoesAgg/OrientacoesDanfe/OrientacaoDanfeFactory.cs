/*
 * Turns a numeric code into an OrientacaoDanfe instance, with codes 2, 3 and 6 each picking a
 * specific subtype.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.Helpers;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class OrientacaoDanfeFactory
    {
        public virtual OrientacaoDanfe Criar(int codigo)
        {
            switch (codigo)
            {
                case 2:
                    return new DanfeNormalPaisagem();

                case 3:
                    return new DanfeSimplificado();

                case 6:
                    return new DanfeSimplificadoTipo2();

                // Every other code, including 0, 1 and negatives, falls back to
                // DanfeNormalRetrato.
                default:
                    return new DanfeNormalRetrato();
            }
        }
        public OrientacaoDanfeFactory()
        {
        }
    }
}
