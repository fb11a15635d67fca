/*
 * Gathers ten block objects (0, A, C, D, F, I, M, P, 1 and 9) into one file object. When Salvar
 * runs, the reflective walk inherited from EfdContribuicaoDefault scans these public properties.
 * The constructor fills every property with a default block implementation, so a new instance
 * starts with no null blocks. Callers then create and fill the records inside each block before
 * saving. Every property is virtual and settable, so any block can be swapped for another
 * implementation of its interface.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoF;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoI;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoP;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco1;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco9;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoI;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoP;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes
{
    /// <summary>
    /// Adds only the block properties; saving and line building come from the base class.
    /// </summary>
    public class EfdContribuicaoArquivoDefault : EfdContribuicaoDefault
    {
        #region Properties
        public virtual IBloco0 Bloco0 { get; set; }

        public virtual IBlocoA BlocoA { get; set; }

        public virtual IBlocoC BlocoC { get; set; }

        public virtual IBlocoD BlocoD { get; set; }

		public virtual IBlocoF BlocoF { get; set; }

        public virtual IBlocoI BlocoI { get; set; }

        public virtual IBlocoM BlocoM { get; set; }

        public virtual IBlocoP BlocoP { get; set; }

        public virtual IBloco1 Bloco1 { get; set; }

        public virtual IBloco9 Bloco9 { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// A property later set to null is skipped by the reflective walk rather than failing,
        /// since null matches none of its type tests.
        /// </summary>
        public EfdContribuicaoArquivoDefault()
        {
            Bloco0 = new Bloco0Default();
            BlocoA = new BlocoADefault();
            BlocoC = new BlocoCDefault();
            BlocoD = new BlocoDDefault();
            BlocoF = new BlocoFDefault();
            BlocoI = new BlocoIDefault();
            BlocoM = new BlocoMDefault();
            BlocoP = new BlocoPDefault();
            Bloco1 = new Bloco1Default();
            Bloco9 = new Bloco9Default();
        }
        #endregion
    }
}
