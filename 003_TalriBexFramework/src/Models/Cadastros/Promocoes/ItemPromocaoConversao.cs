/*
 * Holds one promotion item. SetarPromocao sets all three values in one call: the price reference
 * found for the product in the current company, the promotional price, and the selected company's
 * Id as text.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.Promocoes
{
    public class ItemPromocaoConversao
    {
        public void SetarPromocao(int idProdutoServicoEmpresa, decimal precoPromocional)
        {
            // SingleOrDefault with ?. leaves PrecoReferencia null when the id's sequence is empty.
            // A sequence with more than one element makes SingleOrDefault throw.
            this.PrecoReferencia = InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoServicoEmpresa].SingleOrDefault()?.ObjectIdPreco;
            this.PrecoPromocional = precoPromocional;
            this.EmpresaReferencia = InformacaoPadrao.EmpresaSelecionada.Id.ToString();
        }

        public string PrecoReferencia { get; private set; }
        public decimal PrecoPromocional { get; private set; }
        public string EmpresaReferencia { get; private set; }
    }
}
