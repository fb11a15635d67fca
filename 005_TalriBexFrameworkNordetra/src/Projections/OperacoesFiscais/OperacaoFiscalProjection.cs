/*
 * Builds one fiscal-operation conversion record for each key in InformacaoPadrao.CodigosCfops,
 * numbering the records with a sequential id that starts at 1.
 */
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkNordetra.Projections.OperacoesFiscais
{
    public static class OperacaoFiscalProjection
    {

        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao()
        {
            // The counter is passed by ref so each projected record takes the next id. ToList
            // forces a single pass, so three keys get ids 1, 2 and 3 in the order the keys
            // enumerate.
            var id = 0;

            return InformacaoPadrao.CodigosCfops
                .Select(c => ProjectModelAsConversao(ref id, c.Key))
                .ToList();
        }

        private static OperacaoFiscalConversao ProjectModelAsConversao(ref int id, int cfop)
        {
            id += 1;

            var operacao = new OperacaoFiscalConversao();

            operacao.SetarOperacaoFiscal
            (
                id,
                cfop,
                true,
                true,
                true,
                true
            );

            return operacao;
        }
    }
}
