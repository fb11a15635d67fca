/*
 * Supplies the Ovn records for a merchandise invoice through one shared instance, and Build
 * returns an empty sequence on every call, so no such records are produced.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class OutrosValoresNotaFiscalMercadoriaBuilder
    {
        private static OutrosValoresNotaFiscalMercadoriaBuilder _instance = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OutrosValoresNotaFiscalMercadoriaBuilder()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OutrosValoresNotaFiscalMercadoriaBuilder GetInstance()
        {
            // The instance is created on the first call and reused after that; the builder holds
            // no state, so sharing it does not change results.
            return _instance ?? (_instance = new OutrosValoresNotaFiscalMercadoriaBuilder());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Ovn> Build() => Enumerable.Empty<Ovn>();
    }
}
