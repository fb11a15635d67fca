/*
 * Declares block F as one F001 record, whose F010 list holds the detail records, and one F990
 * record carrying the block's line count.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF
{
    public interface IBlocoF : IBloco
    {
        IRegistroF001 RegistroF001 { get; set; }

        void CriarRegistroF001();

        IRegistroF990 RegistroF990 { get; set; }

        void CriarRegistroF990();
    }
}
