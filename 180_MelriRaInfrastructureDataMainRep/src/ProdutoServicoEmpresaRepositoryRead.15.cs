using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    /// <summary>
    /// Read-only repository for company product and service records. The body is empty, so every
    /// query comes from RepositoryEmpresaRead&lt;ProdutoServicoEmpresa&gt;, and
    /// IProdutoServicoEmpresaRepositoryRead must be fully covered by members that base class
    /// already provides.
    /// </summary>
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {

    }

    
}
