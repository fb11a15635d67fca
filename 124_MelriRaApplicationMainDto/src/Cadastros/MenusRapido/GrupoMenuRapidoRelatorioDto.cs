/*
 * Shapes a menu group for a report and adds two read-only values computed from the stored ones:
 * whether any item exists, and a labelled price-table line.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.Helper;

    public class GrupoMenuRapidoRelatorioDto
    {
        public virtual string DescricaoGrupo { get; set; } = string.Empty;
        public virtual string TabelaPreco { get; set; } = string.Empty;
        public virtual string Tipo { get; set; } = string.Empty;
        public virtual IEnumerable<ItemGrupoMenuRapidoRelatorioDto> ItensGrupo { get; set; } = Enumerable.Empty<ItemGrupoMenuRapidoRelatorioDto>();
        public virtual decimal QuantidadeMinima { get; set; }
        public virtual decimal QuantidadeMaxima { get; set; }

        /// <summary>
        /// Runs Any over ItensGrupo on each read, so ItensGrupo must hold a sequence when this is
        /// read.
        /// </summary>
        public bool PossuiItens => ItensGrupo.Any();

        /// <summary>
        /// For example, TabelaPreco "A" gives "Tabela de preço:  A", and when IsNullOrEmpty reports
        /// true the text is empty, so no label appears.
        /// </summary>
        public string TabelaPrecoToText =>
            !TabelaPreco.IsNullOrEmpty() ? $"Tabela de preço:  {TabelaPreco}" : string.Empty;
    }
}
