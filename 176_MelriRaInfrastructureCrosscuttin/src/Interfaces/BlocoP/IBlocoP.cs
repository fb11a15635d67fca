/*
 * Declares block P as one P001 record with a read-only movement indicator and one P990 record
 * carrying the block's line count.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoP
{
    public interface IBlocoP : IBloco
    {
        IRegistroP001 RegistroP001 { get; set; }

        void CriarRegistroP001();

        IRegistroP990 RegistroP990 { get; set; }

        void CriarRegistroP990();
    }
}
