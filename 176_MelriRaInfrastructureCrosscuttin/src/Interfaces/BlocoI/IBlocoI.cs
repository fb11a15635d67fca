using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoI
{
    public interface IBlocoI : IBloco
    {
        /// <summary>
        /// Opening record, whose IND_MOV is computed by the implementation.
        /// </summary>
        IRegistroI001 RegistroI001 { get; set; }

        /// <summary>
        /// Sets RegistroI001 in place, and it returns nothing.
        /// </summary>
        void CriarRegistroI001();

        /// <summary>
        /// Closing record holding the block's line count.
        /// </summary>
        IRegistroI990 RegistroI990 { get; set; }

        /// <summary>
        /// Sets RegistroI990 in place, and it returns nothing.
        /// </summary>
        void CriarRegistroI990();
    }
}
