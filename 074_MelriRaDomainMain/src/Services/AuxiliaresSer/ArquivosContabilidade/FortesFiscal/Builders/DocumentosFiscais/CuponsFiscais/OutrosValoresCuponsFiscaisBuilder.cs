/*
 * Provides one shared builder whose Build call yields an empty sequence of Ovf records, so callers
 * collecting coupon data get no entries from it.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;

    public class OutrosValoresCuponsFiscaisBuilder
    {
        private static OutrosValoresCuponsFiscaisBuilder _instance;

        /// <summary>
        /// The constructor is private, so GetInstance is the only way for outside code to get an
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private OutrosValoresCuponsFiscaisBuilder()
        {
        }

        /// <summary>
        /// Creates the builder on the first call and returns that same object on every later call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OutrosValoresCuponsFiscaisBuilder GetInstance() => _instance ?? (_instance = new OutrosValoresCuponsFiscaisBuilder());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Ovf> Build()
        {
            // Yields an empty sequence, not null, so callers can enumerate the result without
            // checking it.
            return Enumerable.Empty<Ovf>();
        }
    }
}
