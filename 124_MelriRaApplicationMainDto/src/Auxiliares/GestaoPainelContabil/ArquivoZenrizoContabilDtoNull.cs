/*
 * Stands in for a missing file record: its overridden getters return fixed values, and Data gives
 * DateTime.Now, which differs between reads.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil
{
    public class ArquivoZenrizoContabilDtoNull : ArquivoZenrizoContabilDto
    {
        public override DateTime Data => DateTime.Now;

        public override TipoArquivoPainelContabil Tipo => TipoArquivoPainelContabil.Indefinido;

        /// <summary>
        /// Only the getter is replaced, so an assignment still runs the base null check and stores
        /// the value, but reads return empty.
        /// </summary>
        public override string NomeUsuario => string.Empty;

        public override string TipoToText => string.Empty;
    }
}
