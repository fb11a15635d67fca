/*
 * Describes how a ProdutoEServico is read: SqlQuery returns one join chain rooted at it. Produto,
 * with its Medicamento, Composicao and Combustivel branches, and Servico hang off optional foreign
 * keys. Company data runs through ProdutoEServicoEmpresa into ProdutoEmpresa, with its Serial and
 * grade rows, or into ServicoEmpresa. Custom fields for the ProdutosEServicos module close the
 * chain.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios;
using TalriBex.ServiceG5.Objects.GenerosItem;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Objects.Seriais;
using TalriBex.ServiceG5.Objects.TiposProdutoAnp;
using TalriBex.ServiceG5.Queries.Base;

using static TalriBex.ServiceG5.Types.Modulo;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class ProdutoEServicoQuery : Query<ProdutoEServico>
    {
        /// <summary>
        /// TipoItem and ProdutoEServicoEmpresa are the only inner joins, so a record lacking either
        /// is not returned, while the other branches are left joins. CodigoFiscalTributario is
        /// joined twice, once through NcmId and once through Servico.CodigoAtividadeId. Lot,
        /// composition item, serial and grade joins match on the child's parent id and can multiply
        /// rows: two lots and three serials give six rows for one item.
        /// </summary>
        public override SqlSelect<ProdutoEServico> SqlQuery()
            => new SqlSelect<ProdutoEServico>("")
                .InnerJoin<ProdutoEServico, TipoItem>((pr,     ti)      => pr.TipoItemId == ti.Id)
                .LeftJoin<ProdutoEServico, GeneroItem>((pr,     gi)      => pr.GeneroItemId == gi.Id)
                .LeftJoin<ProdutoEServico, CodigoFiscalTributario>((pr,     ncm)     => pr.NcmId == ncm.Id)
                .LeftJoin<ProdutoEServico, Servico>((pr, serv)    => pr.ServicoId == serv.Id)
                .LeftJoin<Servico, CodigoFiscalTributario>((serv, codativ) => serv.CodigoAtividadeId == codativ.Id)
                .LeftJoin<ProdutoEServico, Produto>((pr, prod)    => pr.ProdutoId == prod.Id)
                .LeftJoin<Produto, Medicamento>((prod, medic)  => prod.MedicamentoId == medic.Id)
                .LeftJoin<Medicamento, LoteMedicamento>((medic, loteMedic)  => medic.Id == loteMedic.MedicamentoId)
                .LeftJoin<Produto, Composicao>((prod, comp) => prod.ComposicaoId == comp.Id)
                .LeftJoin<Composicao, ComposicaoItem>((comp, compItem) => comp.Id == compItem.ComposicaoId)
                .LeftJoin<Produto, Combustivel>((prod, combu)  => prod.CombustivelId == combu.Id)
                .LeftJoin<Combustivel, TipoProdutoAnp>((combu, anp)   => combu.TipoProdutoAnpId == anp.Id)
                .InnerJoin<ProdutoEServico, ProdutoEServicoEmpresa>((pr,     prEmp)   => pr.Id == prEmp.ProdutoEServicoId)
                .LeftJoin<ProdutoEServicoEmpresa, ProdutoEmpresa>((prEmp,  prodEmp) => prEmp.ProdutoEmpresaId == prodEmp.Id)
                .LeftJoin<ProdutoEmpresa, Serial>((prodEmp, serial)  => prodEmp.Id == serial.ProdutoEmpresaId)
                .LeftJoin<ProdutoEmpresa, ProdutoGrade>((prodEmp, prodGrade)    => prodEmp.Id == prodGrade.ProdutoEmpresaId)
                .LeftJoin<ProdutoGrade, GradeColuna>((prodGrade, gradeCol) => prodGrade.GradeColunaId == gradeCol.Id)
                .LeftJoin<ProdutoGrade, GradeLinha>((prodGrade, gradeLin) => prodGrade.GradeLinhaId == gradeLin.Id)
                .LeftJoin<ProdutoEServicoEmpresa, ServicoEmpresa>((prEmp,  servEmp) => prEmp.ServicoEmpresaId == servEmp.Id)
                .LeftJoin<CampoPersonalizado>(cp                      => cp.Modulo == ProdutosEServicos)
                .LeftJoin<ProdutoEServico, CampoPersonalizado, InformacaoCampoPersonalizado>((pr,  cp, icp) => pr.Id == icp.IdPai && cp.Id == icp.CampoPersonalizadoId);
    }
}
