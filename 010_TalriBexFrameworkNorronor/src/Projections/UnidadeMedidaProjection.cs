/*
 * Converts a sequence of measurement units into one list object, adding one conversion per unit in
 * input order. Each conversion receives the unit's control value, a readable name looked up from
 * its abbreviation, and the abbreviation itself.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<TUnidadeMedida> medidas)
        {
            var unidadeMedidaListaConversao = new UnidadeMedidaListaConversao();

            foreach (var medida in medidas)
            {
                unidadeMedidaListaConversao.AdicionarUnidadeMedida(medida.ProjectModelAsConversao());
            }

            return unidadeMedidaListaConversao;
        }

        private static UnidadeMedidaConversao ProjectModelAsConversao(this TUnidadeMedida medida)
        {
            var unidadeMedidaConversao = new UnidadeMedidaConversao();

            // The unit's Descricao field is passed twice: once translated into a full name and
            // once unchanged as the abbreviation.
            unidadeMedidaConversao.SetarUnidadeMedida(medida.Controle, RetornarDescricaoUnidadeMedida(medida.Descricao), medida.Descricao);

            return unidadeMedidaConversao;
        }

        /// <summary>
        /// The match is exact and case-sensitive, so "un" is not translated. Some names have two
        /// spellings, such as "LT" and "L" or "DZ" and "DUZIA", which map to the same name.
        /// </summary>
        private static string RetornarDescricaoUnidadeMedida(string sigla)
        {
            switch (sigla)
            {
                case "UN":
                    return "Unidade";
                case "CX":
                    return "Caixa";
                case "KG":
                    return "Quilograma";
                case "LT":
                case "L":
                    return "Litro";
                case "H":
                    return "Hora";
                case "1000UN":
                    return "Mil Unidades";
                case "DZ":
                case "DUZIA":
                    return "Dúzia";
                case "G":
                    return "Grama";
                case "M2":
                    return "Metro Quadrado";
                case "M3":
                    return "Metro Cúbico";
                case "METRO":
                    return "Metro(s)";
                case "PARES":
                    return "Par(es)";
                case "QUILAT":
                    return "Quilate";
                case "TON":
                    return "Tonel Metr Líquida";
                case "PÇ":
                    return "Peça";
                case "RL":
                    return "Rolo";
            }

            // Unknown abbreviations fall through and are returned unchanged, so the name and the
            // abbreviation are then the same text.
            return sigla;
        }
    }
}
