/*
 * Kit item holding a quantity and a product reference resolved from the company product map in
 * InformacaoPropriedade.
 */
using System.Linq;
using TalriBex.Database.Models;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.Kits
{
    public class ItemKitConversao
    {
        public string ProdutoReferencia { get; private set; }
        public decimal Quantidade { get; private set; }

        public void SetarItemKit(int idProdutoEServicoEmpresa, decimal quantidade)
        {
            // SingleOrDefault gives null for no entry, leaving ProdutoReferencia null, and throws
            // for several.
            ProdutoReferencia = InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoEServicoEmpresa].SingleOrDefault()?.ObjectIdProdutoServico;            
            Quantidade = quantidade;
        }
    }
}
