/*
 * Builds one fiscal operation conversion per entry of InformacaoPadrao.CodigosCfops. The ids are
 * numbered 1, 2, 3 in enumeration order, and the stock, purchase price, rental and financial flags
 * are enabled on each.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.FrameworkDbf.Projections.OperacoesFiscais
{
    public class OperacaoFiscalProjection
    {
        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao()
        {
            var id = 0;
            
            // ToList runs the selection once. The lambda passes the captured counter by ref, so a
            // lazy query enumerated again would keep counting on from the last id.
            return InformacaoPadrao.CodigosCfops.Select(c => ProjectModelAsConversao(ref id, c.Key)).ToList();
        }

        private static OperacaoFiscalConversao ProjectModelAsConversao(ref int id, int cfop)
        {
            id += 1;

            var operacaoFiscal = new OperacaoFiscalConversao();
            operacaoFiscal.SetarOperacaoFiscal(
                    id: id,
                    cfop: cfop,
                    estoque: true,
                    atualizaPrecoCompra: true,
                    aluguel: true,
                    financeiro: true
                );

            return operacaoFiscal;
        }
    }
}
