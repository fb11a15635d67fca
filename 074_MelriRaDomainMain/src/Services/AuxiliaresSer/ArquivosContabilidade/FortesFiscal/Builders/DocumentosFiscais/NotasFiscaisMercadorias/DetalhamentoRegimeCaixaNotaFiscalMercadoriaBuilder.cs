/*
 * Supplies the Xtd records for a goods invoice. Build always returns an empty sequence, so no such
 * records come from it. The builder holds no state and is reached through one shared instance from
 * GetInstance.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class DetalhamentoRegimeCaixaNotaFiscalMercadoriaBuilder
    {
        private static DetalhamentoRegimeCaixaNotaFiscalMercadoriaBuilder _instance;

        private DetalhamentoRegimeCaixaNotaFiscalMercadoriaBuilder()
        {
            
        }

        public static DetalhamentoRegimeCaixaNotaFiscalMercadoriaBuilder GetInstance()
        {
            return _instance ?? (_instance = new DetalhamentoRegimeCaixaNotaFiscalMercadoriaBuilder());
        }

        public virtual IEnumerable<Xtd> Build()
        {
            return Enumerable.Empty<Xtd>();
        }

    }
}
