/*
 * Identifies which PBM program a result belongs to, numbered from zero, with Descricao holding
 * each program's display name.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public enum TipoPbm
    {
        [Descricao("e-Pharma")] EPharma = 0,
        [Descricao("VidaLink")] VidaLink = 1,
        [Descricao("Portal da Drogaria")] PortalDrogaria = 2
    }
}
