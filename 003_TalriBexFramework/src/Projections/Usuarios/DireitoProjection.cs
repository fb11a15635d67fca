/*
 * Maps each conversion-model Direito to the IDireito that Direitos.ObterDireitoPorCodigo returns
 * for the enum code of its TipoDireito.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Collections.Generic;
using System.Linq;
using Direito = TalriBex.Framework.Models.Cadastros.Usuarios.Objects.Direito;

namespace TalriBex.Framework.Projections.Usuarios
{
    public static class DireitoProjection
    {
        public static IDireito Morfar(this Direito direito)
        {
            return Direitos.ObterDireitoPorCodigo(direito.TipoDireito.ObterCodigoEnum());
        }

        public static IEnumerable<IDireito> MorfarCollection(this IEnumerable<Direito> direitos)
        {
            // ToList makes the projection eager, so every lookup runs at this call.
            return direitos.Select(Morfar).ToList();
        }
    }
}
