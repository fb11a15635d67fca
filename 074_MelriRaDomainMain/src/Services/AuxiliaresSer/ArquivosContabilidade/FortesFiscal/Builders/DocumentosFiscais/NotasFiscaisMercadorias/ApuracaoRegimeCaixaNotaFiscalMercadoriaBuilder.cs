/*
 * Yields the cash-basis settlement records (Rtd) for a goods invoice in the Fortes Fiscal file,
 * from a lazily created shared builder whose Build takes no input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class ApuracaoRegimeCaixaNotaFiscalMercadoriaBuilder
    {
        private static ApuracaoRegimeCaixaNotaFiscalMercadoriaBuilder _instance;


        private ApuracaoRegimeCaixaNotaFiscalMercadoriaBuilder()
        {

        }


        public static ApuracaoRegimeCaixaNotaFiscalMercadoriaBuilder GetInstance()
        {
            return _instance ?? (_instance = new ApuracaoRegimeCaixaNotaFiscalMercadoriaBuilder());
        }


        public virtual IEnumerable<Rtd> Build()
        {
            // Callers always get an empty sequence, never null, so they can enumerate it without
            // checks.
            return Enumerable.Empty<Rtd>();
        }
    }
}
