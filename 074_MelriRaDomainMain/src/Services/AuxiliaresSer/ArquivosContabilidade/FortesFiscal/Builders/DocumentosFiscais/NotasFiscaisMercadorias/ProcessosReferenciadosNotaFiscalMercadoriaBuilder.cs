/*
 * Supplies the Prm records for a merchandise invoice through one shared instance from GetInstance,
 * and Build takes no input and returns an empty sequence each time, so no referenced records are
 * produced.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class ProcessosReferenciadosNotaFiscalMercadoriaBuilder
    {
        private static ProcessosReferenciadosNotaFiscalMercadoriaBuilder _instance = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ProcessosReferenciadosNotaFiscalMercadoriaBuilder()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProcessosReferenciadosNotaFiscalMercadoriaBuilder GetInstance()
        {
            return _instance ?? (_instance = new ProcessosReferenciadosNotaFiscalMercadoriaBuilder());
        }

        /// <summary>
        /// Prm is written fully qualified because no using directive in this file imports its
        /// namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria.Prm> Build() => Enumerable.Empty<MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria.Prm>();
    }
}
