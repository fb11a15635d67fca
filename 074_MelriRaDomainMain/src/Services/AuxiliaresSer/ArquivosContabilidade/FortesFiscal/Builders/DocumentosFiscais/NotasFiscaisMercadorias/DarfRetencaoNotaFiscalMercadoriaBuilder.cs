/*
 * Offers one shared builder for the Ddf retention record of a goods invoice.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class DarfRetencaoNotaFiscalMercadoriaBuilder
    {
        private static DarfRetencaoNotaFiscalMercadoriaBuilder _darfRetencaoNotaFiscalMercadoriaBuilder;

        private DarfRetencaoNotaFiscalMercadoriaBuilder()
        {
        }

        public static DarfRetencaoNotaFiscalMercadoriaBuilder GetInstance()
        {
            // Created on the first call and reused afterwards.
            return _darfRetencaoNotaFiscalMercadoriaBuilder ?? (_darfRetencaoNotaFiscalMercadoriaBuilder = new DarfRetencaoNotaFiscalMercadoriaBuilder());
        }

        public virtual Ddf Build()
        {
            // No Ddf is built here, so any code using the result must accept null.
            return null;
        }
    }
}
