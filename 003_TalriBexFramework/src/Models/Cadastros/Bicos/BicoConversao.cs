/*
 * Holds one bico record filled through SetarBico, whose scalar values are copied as given. Its
 * product and price-table references are resolved by id from the InformacaoPropriedade lookups. An
 * id of 0 means no reference, so no lookup is done and the property keeps its current value, which
 * starts as a null-object.
 */
using System.Linq;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque;
using TalriBex.Framework.Models.Movimentacoes.Objects.TabelasPrecos;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.Bicos
{
    public class BicoConversao
    {
        /// <summary>
        /// Sets every property in one call. Calling it again with a zero id does not reset that
        /// reference: an earlier non-zero call's product or table stays in place.
        /// </summary>
        public void SetarBico(int id, bool ativo, int numero, string bicoNoConcentrador, int posicaoRetorno,
            int idProdutoServicoEmpresa, int idTabelaPreco)
        {
            Id = id;
            Ativo = ativo;
            Numero = numero;
            BicoNoConcentrador = bicoNoConcentrador;
            PosicaoRetorno = posicaoRetorno;
            SetarProdutoServicoEmpresa(idProdutoServicoEmpresa);
            SetarTabelaPreco(idTabelaPreco);
        }

        private void SetarProdutoServicoEmpresa(int idProdutoEmpresa)
        {
            if (idProdutoEmpresa.Equals(0)) return;
            // The lookup result goes through SingleOrDefault, so more than one entry for the id
            // throws, while an empty result passes the element type's default into the
            // ProdutoServicoEmpresa constructor.
            ProdutoServicoEmpresa = new ProdutoServicoEmpresa(InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoEmpresa].SingleOrDefault());
        }

        private void SetarTabelaPreco(int idTabelaPreco)
        {
            if (idTabelaPreco.Equals(0)) return;
            // Same rule as the product lookup: more than one price table under the id throws, and
            // an empty result passes the default value to the TabelaPreco constructor.
            TabelaPreco = new TabelaPreco(InformacaoPropriedade.TabelasPrecos[idTabelaPreco].SingleOrDefault());
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public int Numero { get; private set; }
        public string BicoNoConcentrador { get; private set; }
        public int PosicaoRetorno { get; private set; }
        /// <summary>
        /// Starts as ProdutoServicoEmpresaNull rather than null, so a bico with no product still
        /// yields an object.
        /// </summary>
        public ProdutoServicoEmpresa ProdutoServicoEmpresa { get; private set; } = new ProdutoServicoEmpresaNull();
        public TabelaPreco TabelaPreco { get; private set; } = new TabelaPrecoNull();
    }
}
