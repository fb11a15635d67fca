/*
 * Offers one shared builder whose Build method returns an empty sequence of Prp records, using the
 * same lazy instance pattern as the Ovf builder.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;

    public class ProcessosReferenciadosCuponsFiscaisBuilder
    {
        private static ProcessosReferenciadosCuponsFiscaisBuilder _instance;

        private ProcessosReferenciadosCuponsFiscaisBuilder()
        {
        }

        public static ProcessosReferenciadosCuponsFiscaisBuilder GetInstance()
        {
            // The first call stores a new builder in _instance, and every later call returns that
            // stored object.
            return _instance ?? (_instance = new ProcessosReferenciadosCuponsFiscaisBuilder());
        }

        public virtual IEnumerable<Prp> Build()
        {
            // The result is an empty sequence, never null, so callers can enumerate it directly.
            return Enumerable.Empty<Prp>();
        }
    }
}
