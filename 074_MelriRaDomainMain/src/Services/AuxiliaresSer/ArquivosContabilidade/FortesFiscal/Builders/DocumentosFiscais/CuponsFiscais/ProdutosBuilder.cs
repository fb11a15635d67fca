/*
 * Gives out one shared builder, created on the first GetInstance call and reused afterwards, whose
 * Build returns a sequence of Pcf records.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    public class ProdutosBuilder
    {
        private static ProdutosBuilder _instance;

        private ProdutosBuilder()
        {
        }

        public static ProdutosBuilder GetInstance()
        {
            return _instance ?? (_instance = new ProdutosBuilder());
        }

        public virtual IEnumerable<Pcf> Build()
        {
            // Build returns an empty sequence rather than null, so callers can enumerate it at
            // once; it holds no items.
            return Enumerable.Empty<Pcf>();
        }
    }
}
