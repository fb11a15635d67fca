/*
 * Builds the select for TributacaoEstadual. Both PercentualEstadual and Uf are inner joins, so a
 * tributacao needs at least one percentual, and each percentual a matching Uf, to appear at all.
 * The CST and CSOSN branches are left joins, so a percentual may carry either, both or neither.
 * Each branch then brings in its own Observacao, Cfop, code table and OrigemMercadoria.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using TalriBex.ServiceG5.Objects.Ufs;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    using Base;
    public class TributacaoEstadualQuery : Query<TributacaoEstadual>
    {
        public override SqlSelect<TributacaoEstadual> SqlQuery()
        {
            // A tributacao is returned once per percentual. For example, one with three
            // PercentualEstadual rows gives three joined rows. A missing Cst, Csosn, Cfop or
            // Observacao leaves only those columns null. Observacao, Cfop and OrigemMercadoria are
            // joined twice, once per branch.
            return new SqlSelect<TributacaoEstadual>()
                .InnerJoin<TributacaoEstadual, PercentualEstadual>((tr, percentual) => tr.Id == percentual.EstadualId)
                .LeftJoin<PercentualEstadual, TributacaoCst>((percentual, trCst) => percentual.TributacaoCstId == trCst.Id)
                .LeftJoin<PercentualEstadual, TributacaoCsosn>((percentual, trCsosn) => percentual.TributacaoCsosnId == trCsosn.Id)
                .InnerJoin<PercentualEstadual, Uf>((percentual, uf) => percentual.UfId == uf.Id)
                .LeftJoin<TributacaoCst, Observacao>((trCst, obsCst) => trCst.ObservacaoId == obsCst.Id)
                .LeftJoin<TributacaoCsosn, Observacao>((trCsosn, obsCsosn) => trCsosn.ObservacaoId == obsCsosn.Id)
                .LeftJoin<TributacaoCst, Cfop>((trCst, cfopCst) => trCst.CfopId == cfopCst.Id)
                .LeftJoin<TributacaoCsosn, Cfop>((trCsosn, cfopCsosn) => trCsosn.CfopId == cfopCsosn.Id)
                .LeftJoin<TributacaoCst, Cst>((trCst, cst) => trCst.CstId == cst.Id)
                .LeftJoin<TributacaoCsosn, Csosn>((trCsosn, csosn) => trCsosn.CsosnId == csosn.Id)
                .LeftJoin<TributacaoCst, OrigemMercadoria>((trCst, origemMercadoriaCst) => trCst.OrigemMercadoriaId == origemMercadoriaCst.Id)
                .LeftJoin<TributacaoCsosn, OrigemMercadoria>((trCsosn, origemMercadoriaCsosn) => trCsosn.OrigemMercadoriaId == origemMercadoriaCsosn.Id);
        }
    }
}
