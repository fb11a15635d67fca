/*
 * Supplies the anticipated-ICMS entries (Anm) for a goods fiscal document through a single lazily
 * created instance. Build takes no input and returns an empty sequence, so no such entries are
 * produced.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;

    public class IcmsAntecipadoNotaFiscalMercadoriaBuilder
    {
        private static IcmsAntecipadoNotaFiscalMercadoriaBuilder _instance;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IcmsAntecipadoNotaFiscalMercadoriaBuilder()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IcmsAntecipadoNotaFiscalMercadoriaBuilder GetInstance()
        {
            return _instance ?? (_instance = new IcmsAntecipadoNotaFiscalMercadoriaBuilder());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Anm> Build()
        {
            // Returns an empty sequence rather than null, so callers can enumerate the result
            // without a null check.
            return Enumerable.Empty<Anm>();
        }
    }
}
