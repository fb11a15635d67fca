/*
 * Gives out one shared builder, created lazily by GetInstance, whose Build returns a sequence of
 * Prc records.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    public class ReceitaPorMunicipioCuponsFiscaisBuilder
    {
        private static ReceitaPorMunicipioCuponsFiscaisBuilder _instance;

        private ReceitaPorMunicipioCuponsFiscaisBuilder()
        {
        }

        public static ReceitaPorMunicipioCuponsFiscaisBuilder GetInstance()
        {
            // The first call stores the new object in the static field, and every later call
            // returns that same object.
            return _instance ?? (_instance = new ReceitaPorMunicipioCuponsFiscaisBuilder());
        }

        public virtual IEnumerable<Prc> Build()
        {
            // The result is an empty sequence rather than null, so callers can enumerate or
            // concatenate it directly and get no items.
            return Enumerable.Empty<Prc>();
        }
    }
}
