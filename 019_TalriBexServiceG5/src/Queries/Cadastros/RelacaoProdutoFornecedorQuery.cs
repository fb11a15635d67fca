/*
 * Reads RelacaoProdutoPessoa records, not a fornecedor type as the class name suggests, and left
 * joins Cfop on CfopId so relations without a matching Cfop are still returned.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class RelacaoProdutoFornecedorQuery : Query<RelacaoProdutoPessoa>
    {
        public override SqlSelect<RelacaoProdutoPessoa> SqlQuery()
            => new SqlSelect<RelacaoProdutoPessoa>("")
                .LeftJoin<RelacaoProdutoPessoa, Cfop>((re, cfop) => re.CfopId == cfop.Id);
    }
}
