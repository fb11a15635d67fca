/*
 * Pre-sale conversion that adds a salesperson and a price table to the movement data. It also
 * exposes the customer's main phone number. The price table is loaded from
 * InformacaoPropriedade.TabelasPrecos by id when a nonzero id is given.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Models.Movimentacoes.Objects.TabelasPrecos;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class PreVendaConversao : MovimentacaoConversao
    {
        /// <summary>
        /// Stays null until SetarVendedor gets an id above zero, because there is no default
        /// object.
        /// </summary>
        public PessoaHistorico Vendedor { get; private set; }
        public TabelaPreco TabelaPreco { get; private set; }

        /// <summary>
        /// The null-conditional operator makes this null when Pessoa is null.
        /// </summary>
        public string TelefoneConsumidor => Pessoa?.TelefonePrincipal;

        public void SetarPreVenda(int idTabelaPreco)
        {
            SetarTabelaPreco(idTabelaPreco);
        }

        private void SetarTabelaPreco(int idTabelaPreco)
        {
            // An id of 0 leaves TabelaPreco as it was, which is null until a nonzero id is set.
            if (idTabelaPreco == 0) return;

            // The indexer gives a sequence. SingleOrDefault returns its only element, returns the
            // default when it is empty, and throws when it holds more than one.
            var tabelaPrecoDb = InformacaoPropriedade.TabelasPrecos[idTabelaPreco].SingleOrDefault();

            TabelaPreco = new TabelaPreco(tabelaPrecoDb);
        }

        public void SetarVendedor(int idVendedor, string nome, string classificacao)
        {
            // Ids of zero or less leave Vendedor unchanged.
            if (idVendedor > 0)
            {
                Vendedor = new PessoaHistorico(idVendedor, nome, classificacao.StringToEnum<TipoClassificacao>());
            }
        }
    }
}
