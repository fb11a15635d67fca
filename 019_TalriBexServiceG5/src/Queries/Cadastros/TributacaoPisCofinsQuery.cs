/*
 * Builds the select for TributacaoPisCofins by left-joining each of its four rate records and,
 * from each record, its own CstPisCofins. CstPisCofins therefore appears four times in the join,
 * and each CST join follows the record it depends on. Left joins keep a setup even when some
 * record or code is missing.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    using Base;
    public class TributacaoPisCofinsQuery : Query<TributacaoPisCofins>
    {
        public override SqlSelect<TributacaoPisCofins> SqlQuery()
        {
            // For example, if TributacaoCofinsSaidaId matches no row, the setup still returns,
            // with the COFINS saida columns and cstCofinsSaida null, while the other three
            // branches fill normally.
            return new SqlSelect<TributacaoPisCofins>()
                .LeftJoin<TributacaoPisCofins, TributacaoPisEntrada>((tr, trPisEntrada) => tr.TributacaoPisEntradaId == trPisEntrada.Id)
                .LeftJoin<TributacaoPisEntrada, CstPisCofins>((trPisEntrada, cstPisEntrada) => trPisEntrada.CstPisCofinsId == cstPisEntrada.Id)
                .LeftJoin<TributacaoPisCofins, TributacaoPisSaida>((tr, trPisSaida) => tr.TributacaoPisSaidaId == trPisSaida.Id)
                .LeftJoin<TributacaoPisSaida, CstPisCofins>((trPisSaida, cstPisSaida) => trPisSaida.CstPisCofinsId == cstPisSaida.Id)
                .LeftJoin<TributacaoPisCofins, TributacaoCofinsEntrada>((tr, trCofinsEntrada) => tr.TributacaoCofinsEntradaId == trCofinsEntrada.Id)
                .LeftJoin<TributacaoCofinsEntrada, CstPisCofins>((trCofinsEntrada, cstCofinsEntrada) => trCofinsEntrada.CstPisCofinsId == cstCofinsEntrada.Id)
                .LeftJoin<TributacaoPisCofins, TributacaoCofinsSaida>((tr, trCofinsSaida) => tr.TributacaoCofinsSaidaId == trCofinsSaida.Id)
                .LeftJoin<TributacaoCofinsSaida, CstPisCofins>((trCofinsSaida, cstCofinsSaida) => trCofinsSaida.CstPisCofinsId == cstCofinsSaida.Id);
        }
    }
}
