/*
 * Names a report saved as a favourite, together with the module it belongs to; the Null variant
 * returns empty strings.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Relatorios
{
    [KnownType(typeof(RelatorioFavoritoDtoNull))]
    public class RelatorioFavoritoDto
    {
        /// <summary>
        /// The base class has no initializers, so both strings start as null.
        /// </summary>
        public virtual string NomeRelatorio { get; set; }
        public virtual string IdentificacaoModuloRelatorio { get; set; }
    }

    public class RelatorioFavoritoDtoNull : RelatorioFavoritoDto
    {
        public override string NomeRelatorio => string.Empty;
        public override string IdentificacaoModuloRelatorio => string.Empty;
    }
}
