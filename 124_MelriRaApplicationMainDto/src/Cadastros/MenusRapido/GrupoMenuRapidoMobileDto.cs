/*
 * Group header for the mobile quick menu, with description, quantity limits, per-item bonus value,
 * type and image.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class GrupoMenuRapidoMobileDto
    {
        public virtual string Descricao { get; set; } = string.Empty;

        public virtual int QuantidadeMinima { get; set; }

        public virtual int QuantidadeMaxima { get; set; }

        public virtual decimal ValorBonificacaoPorItem { get; set; }

        /// <summary>
        /// Unlike the other members this property is not virtual, and it defaults to an empty
        /// string.
        /// </summary>
        public string ImagemBase64 { get; set; } = string.Empty;

        public virtual TipoGrupoMenu TipoGrupo { get; set; }
    }
}
