/*
 * Pairs an NFe process with an event process in one object. Criar starts an empty instance,
 * ComNFeProc and ComProcEventoNFe set its properties and return the same instance for chaining,
 * and Build copies both references into a new instance. Either property may stay null.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
{
    public class ImpressaoDfe
    {
        public ImpressaoDfe()
        {
        }

        public ImpressaoDfe(NFeProc nFeProc, ProcEventoNFe procEventoNFe)
        {
            NFeProc = nFeProc;
            ProcEventoNFe = procEventoNFe;
        }

        public NFeProc NFeProc { get; set; }

        public ProcEventoNFe ProcEventoNFe { get; set; }

        public static ImpressaoDfe Criar()
        {
            return new ImpressaoDfe();
        }

        public ImpressaoDfe ComNFeProc(NFeProc nFeProc)
        {
            NFeProc = nFeProc;
            return this;
        }

        public ImpressaoDfe ComProcEventoNFe(ProcEventoNFe procEventoNFe)
        {
            ProcEventoNFe = procEventoNFe;
            return this;
        }

        /// <summary>
        /// The result is a separate object, so later Com calls on the builder do not change it. The
        /// NFeProc and ProcEventoNFe objects it points to are still shared with the builder.
        /// </summary>
        public ImpressaoDfe Build()
        {
            return new ImpressaoDfe(NFeProc, ProcEventoNFe);
        }
    }
}
