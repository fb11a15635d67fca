/*
 * Converts CFOP records into fiscal-operation conversion objects. Only records whose integer code
 * has at least one entry in InformacaoPadrao.CodigosCfops are kept. The kept records get
 * sequential ids starting at 1, in input order.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceAdmG4.Objects.Cfops;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkAdmG4.Projections.OperacoesFiscais
{
    public static class OperacaoFiscalProjection
    {
        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao(this IEnumerable<Cfop> cfops)
        {
            // The lambda captures this local and passes it by ref, so each call increments one
            // shared counter. ToList runs the whole pass right away, so three kept CFOPs always
            // get ids 1, 2 and 3.
            var codigo = 0;
            return cfops
                .Where(c => InformacaoPadrao.CodigosCfops[c.Codigo.ToInt()].Any())
                .Select(c => ProjectModelAsConversao(ref codigo, c)).ToList();
        }

        private static OperacaoFiscalConversao ProjectModelAsConversao(ref int codigo, Cfop cfop)
        {
            codigo++;

            var operacaoFiscalConversao = new OperacaoFiscalConversao();
            // The third argument is true for every Resultado value except 2.
            operacaoFiscalConversao.SetarOperacaoFiscal(codigo, cfop.Codigo.ToInt(), cfop.Resultado != 2, cfop.Caixa, cfop.Compoe_Total_Nota, cfop.Gera_Credito_Pis_Cofins);

            return operacaoFiscalConversao;
        }
    }
}
