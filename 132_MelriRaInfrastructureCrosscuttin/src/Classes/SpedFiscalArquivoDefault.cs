/*
 * Aggregates the blocks of a fiscal file as virtual, settable properties so version subclasses can
 * swap in their own block implementations. Writing the file (Salvar in SpedFiscalDefault) walks
 * these properties by reflection. Any block left null produces no output, because the walker's
 * type casts fail on null.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes
{
    using Bloco0;
    using BlocoC;
    using BlocoD;
    using BlocoE;
    using BlocoG;
    using BlocoH;
    using BlocoK;
    using Bloco1;
    using Bloco9;

    public class SpedFiscalArquivoDefault : SpedFiscalDefault, ISpedFiscalArquivoDefault
    {
        public virtual IBloco0 Bloco0 { get; set; }
        public virtual IBlocoB BlocoB { get; set; }
        public virtual IBlocoC BlocoC { get; set; }
        public virtual IBlocoD BlocoD { get; set; }
        public virtual IBlocoE BlocoE { get; set; }
        public virtual IBlocoG BlocoG { get; set; }
        public virtual IBlocoH BlocoH { get; set; }
        public virtual IBlocoK BlocoK { get; set; }
        public virtual IBloco1 Bloco1 { get; set; }
        public virtual IBloco9 Bloco9 { get; set; }

        /// <summary>
        /// Sets defaults for every block except BlocoB and BlocoK, which stay null here. The
        /// version subclasses assign them from their own constructors.
        /// </summary>
        public SpedFiscalArquivoDefault()
        {
            Bloco0 = new Bloco0Default();
            BlocoC = new BlocoCDefault();
            BlocoD = new BlocoDDefault();
            BlocoE = new BlocoEDefault();
            BlocoG = new BlocoGDefault();
            BlocoH = new BlocoHDefault();
            Bloco1 = new Bloco1Default();
            Bloco9 = new Bloco9Default();
        }
    }
}
