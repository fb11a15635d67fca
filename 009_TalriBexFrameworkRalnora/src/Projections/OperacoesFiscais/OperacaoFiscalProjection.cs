/*
 * Produces one fiscal operation conversion per key of InformacaoPadrao.CodigosCfops, with all four
 * flags set to true.
 */
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections.OperacoesFiscais
{
    public static class OperacaoFiscalProjection
    {
        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao()
        {
            // Counter shared by ref across the Select: the first key gets id 1, the second id 2,
            // and so on in the collection's enumeration order, fixed once by ToList.
            var idOperacaoFiscal = 0;

            return InformacaoPadrao.CodigosCfops.Select(c => ProjectModelAsConversao(ref idOperacaoFiscal, c.Key))
                .ToList();
        }

        private static OperacaoFiscalConversao ProjectModelAsConversao(ref int id, int cfop)
        {
            id++;
            var operacaoFiscalConversao = new OperacaoFiscalConversao();

            operacaoFiscalConversao.SetarOperacaoFiscal(id, cfop, true, true, true, true);

            return operacaoFiscalConversao;
        }
    }
}
