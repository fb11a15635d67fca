/*
 * Declares block M as one M001 record holding eight child record lists, M200 through M800, and one
 * M990 line-count record.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    public interface IBlocoM : IBloco
    {
        IRegistroM001 RegistroM001 { get; set; }

        void CriarRegistroM001();

        IRegistroM990 RegistroM990 { get; set; }

        void CriarRegistroM990();
    }
}
