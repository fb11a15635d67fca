/*
 * Builds the Conta select: ContaAgencia is left-joined by ContaAgenciaId, then every lookup the
 * agency points to (instructions, bank, carteira, cobrança, emission, title and distribution
 * types, registration form) is left-joined from it, so a missing agency or lookup leaves those
 * columns empty without dropping the account.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Bancos;
using TalriBex.ServiceG5.Objects.Contas;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Financeiro
{
    public class ContaQuery : Query<Conta>
    {
        public override SqlSelect<Conta> SqlQuery()
        {
            return new SqlSelect<Conta>()
                .LeftJoin<Conta, ContaAgencia>((co, coAg) => co.ContaAgenciaId == coAg.Id)
                .LeftJoin<ContaAgencia, Instrucao>((coAg, instrucao1) => coAg.PrimeiraInstrucaoId == instrucao1.Id)
                .LeftJoin<ContaAgencia, Instrucao>((coAg, instrucao2) => coAg.SegundaInstrucaoId == instrucao2.Id)
                .LeftJoin<ContaAgencia, Banco>((coAg, banco) => coAg.BancoId == banco.Id)
                .LeftJoin<ContaAgencia, Carteira>((coAg, carteira) => coAg.CarteiraId == carteira.Id)
                .LeftJoin<ContaAgencia, TipoCobranca>((coAg, cobranca) => coAg.TipoCobrancaId == cobranca.Id)
                .LeftJoin<ContaAgencia, FormaCadastramento>((coAg, formCadastramento) => coAg.FormaCadastramentoId == formCadastramento.Id)
                .LeftJoin<ContaAgencia, TipoEmissao>((coAg, tipoEmissao) => coAg.TipoEmissaoId == tipoEmissao.Id)
                .LeftJoin<ContaAgencia, EspecieTitulo>((coAg, espTitulo) => coAg.EspecieTituloId == espTitulo.Id)
                .LeftJoin<ContaAgencia, TipoDistribuicao>((coAg, tipoDistribuicao) => coAg.TipoDistribuicaoId == tipoDistribuicao.Id);
        }
    }
}
