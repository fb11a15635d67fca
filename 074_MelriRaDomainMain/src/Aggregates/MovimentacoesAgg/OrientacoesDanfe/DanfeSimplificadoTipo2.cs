/*
 * Second simplified DANFE layout with code 6, implementing IOrientacaoDanfeNFe so it fits where
 * NF-e layouts are expected.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeSimplificadoTipo2 : OrientacaoDanfe, IOrientacaoDanfeNFe
    {
        public DanfeSimplificadoTipo2() : base(6, "DANFE simplificado tipo 2")
        { }
    }
}
