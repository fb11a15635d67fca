/*
 * Turns CFOP records into fiscal-operation conversions, keeping only those whose code has entries
 * in InformacaoPadrao.CodigosCfops and numbering the kept ones from 1.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class OperacaoFiscalProjection
    {
        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao(
            this IEnumerable<TCfop> cfops)
        {
            int codigo = 0;
            // The counter is shared by ref and bumped only for kept items, so with B dropped from
            // A, B, C, A and C get 1 and 2; ToList fixes the numbering at once, so a later
            // re-enumeration cannot continue from 3.
            return cfops.Where(c => InformacaoPadrao.CodigosCfops[c.CodigoCfop].Any())
                .Select(c => ProjectModelAsConversao(ref codigo, c)).ToList();
        }

        private static OperacaoFiscalConversao ProjectModelAsConversao(ref int codigo, TCfop cfop)
        {
            codigo++;
            var operacao = new OperacaoFiscalConversao();
            operacao.SetarOperacaoFiscal(codigo, cfop.CodigoCfop, cfop.MovimentoEstoque, true,
                true, cfop.UsaCredito);
            return operacao;
        }
    }
}
