/*
 * Maps unit-of-measure abbreviations to their names through a fixed static table and a prefix
 * lookup, and gathers converted units into a list that drops entries whose description only
 * repeats the abbreviation. UnidadeMedidaConversao values need SetarUnidadeMedida before
 * AdicionarUnidadeMedida, because the filter reads their Descricao and Sigla.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.UnidadeMedida
{
    public class RelacaoUnidadeMedida
    {
        /// <summary>
        /// Ordered table of abbreviation and name pairs; the order matters because
        /// ObterRelacaoUnidadeMedida falls back to the first key in this order that starts with the
        /// given prefix.
        /// </summary>
        public static readonly IEnumerable<KeyValuePair<string, string>> RelacaoUnidadesDeMedida =
        new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("UN", "Unidade"),
            new KeyValuePair<string, string>("PT", "Pote"),
            new KeyValuePair<string, string>("ML", "Mililitro"),
            new KeyValuePair<string, string>("LT", "Litro"),
            new KeyValuePair<string, string>("KG", "Kilograma"),
            new KeyValuePair<string, string>("MG", "Miligrama"),
            new KeyValuePair<string, string>("FD", "Fardo"),
            new KeyValuePair<string, string>("BD", "Balde"),
            new KeyValuePair<string, string>("CX", "Caixa"),
            new KeyValuePair<string, string>("M", "Metro"),
            new KeyValuePair<string, string>("M2", "Metro Quadrado"),
            new KeyValuePair<string, string>("M3", "Metro Cúbico"),
            new KeyValuePair<string, string>("CM", "Centimetro"),
            new KeyValuePair<string, string>("CM2", "Centimetro Quadrado"),
            new KeyValuePair<string, string>("MM", "Milimetro"),
            new KeyValuePair<string, string>("DZ", "Duzia"),
            new KeyValuePair<string, string>("GL", "Galão"),
            new KeyValuePair<string, string>("RM", "Resma"),
            new KeyValuePair<string, string>("PCT", "Pacote"),
            new KeyValuePair<string, string>("GF", "Garrafa"),
            new KeyValuePair<string, string>("CJ", "Conjunto"),
            new KeyValuePair<string, string>("RL", "Rolo"),
            new KeyValuePair<string, string>("TB", "Tubo"),
            new KeyValuePair<string, string>("EMBAL", "Embalagem"),
            new KeyValuePair<string, string>("TON", "Tonelada"),
            new KeyValuePair<string, string>("PC", "Peça")
        };

        /// <summary>
        /// Upper-cases the input and puts an exact key match first (true sorts above false when
        /// descending, and the stable sort keeps table order otherwise), then takes the first key
        /// starting with the input. Example: "m" gives ("M","Metro") rather than "ML", while "c"
        /// has no exact key and yields ("CX","Caixa"), the first C key in the table. With no match
        /// the result is the default pair with null key and value; a null sigla throws on ToUpper.
        /// </summary>
        public static KeyValuePair<string, string> ObterRelacaoUnidadeMedida(string sigla) =>
            RelacaoUnidadesDeMedida
                .OrderByDescending(u => u.Key == sigla.ToUpper())
                .FirstOrDefault(u => u.Key.StartsWith(sigla.ToUpper()));
    }

    public class UnidadeMedidaListaConversao
    {
        public UnidadeMedidaListaConversao()
        {
            UnidadesMedidas = new List<UnidadeMedidaConversao>();
        }

        /// <summary>
        /// Skips a unit whose Descricao equals its Sigla under a current-culture, case-insensitive
        /// comparison, e.g. Descricao "kg" with Sigla "KG"; two nulls also count as equal, so a
        /// unit never set is skipped.
        /// </summary>
        public void AdicionarUnidadeMedida(UnidadeMedidaConversao unidadeMedidaConversao)
        {
            if (string.Equals(
                unidadeMedidaConversao.Descricao,
                unidadeMedidaConversao.Sigla,
                StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            UnidadesMedidas.Add(unidadeMedidaConversao);
        }

        /// <summary>
        /// Created empty by the constructor; the filter runs only in AdicionarUnidadeMedida, so
        /// items added through this list directly are not checked.
        /// </summary>
        public IList<UnidadeMedidaConversao> UnidadesMedidas { get; }
    }

    public class UnidadeMedidaConversao
    {
        /// <summary>
        /// The only way to assign the three properties, since their setters are private; values are
        /// stored as given, without checks.
        /// </summary>
        public void SetarUnidadeMedida(int id, string descricao, string sigla)
        {
            Id = id;
            Descricao = descricao;
            Sigla = sigla;
        }

        public int Id { get; private set; }
        public string Descricao { get; private set; }
        public string Sigla { get; private set; }
    }
}
