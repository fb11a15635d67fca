/*
 * Builds the aggregation-based reader on 64-bit systems and the in-memory join reader otherwise,
 * returning both through IProdutoServicoRepositoryRead.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ProdutoServicoRepositoryReadFactory
    {
        public static IProdutoServicoRepositoryRead Criar()
        {
            return VersaoSistemaOperacional.Is64Bit ?
                (IProdutoServicoRepositoryRead)new ProdutoServicoRepositoryRead() :
                new ProdutoServicoRepositoryRead32();
        }
    }
}
