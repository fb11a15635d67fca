/*
 * Creates one OperacaoFiscalConversao for each key of InformacaoPadrao.CodigosCfops, numbering
 * them consecutively from 1 and passing true for all four flags of SetarOperacaoFiscal.
 */
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSmall.Projections.OperacoesFiscais
{
    public static class OperacaoFiscalProjection
    {
        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao()
        {
            var id = 0;

            // ToList runs the lambda once per key straight away, so three keys get ids 1, 2 and 3,
            // and the counter starts again at 0 on the next call.
            return InformacaoPadrao.CodigosCfops.Select(c => ProjectModelAsConversao(ref id, c.Key)).ToList();
        }

        private static OperacaoFiscalConversao ProjectModelAsConversao(ref int id, int cfop)
        {
            id += 1;

            var operacaoFiscalConversao = new OperacaoFiscalConversao();

            operacaoFiscalConversao.SetarOperacaoFiscal(id, cfop, true, true, true, true);

            return operacaoFiscalConversao;
        }
    }
}
