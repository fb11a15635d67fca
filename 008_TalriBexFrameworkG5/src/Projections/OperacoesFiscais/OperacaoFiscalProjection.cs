/*
 * Projects CFOP records into fiscal-operation conversion objects, keeping only CFOPs whose code
 * has entries in InformacaoPadrao.CodigosCfops and turning each Sim-valued enum into a boolean.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.OperacoesFiscais
{
    public static class OperacaoFiscalProjection
    {
        // métodos de extensão
        
        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao(this IEnumerable<Cfop> cfops)
        {
            // A CFOP is kept only when the CodigosCfops entry for its Codigo contains at least one
            // element.
            return cfops
                .Where(c => InformacaoPadrao.CodigosCfops[c.Codigo].Any())
                .Select(ProjectModelAsConversao)
                .ToList();
        }

        // métodos privados
        private static OperacaoFiscalConversao ProjectModelAsConversao(this Cfop cfop)
        {
            var operacaoFiscalConversao = new OperacaoFiscalConversao();

            // Each flag is true only when its enum equals Sim; any other value becomes false.
            operacaoFiscalConversao.SetarOperacaoFiscal(cfop.Id,
                    cfop.Codigo,
                    cfop.TipoMovimentoEstoque == MovimentoEstoque.Sim,
                    cfop.TipoMovimentoFinanceiro == MovimentoFinanceiro.Sim,
                    cfop.TipoCompoeTotalDaNota == CompoeTotalDaNota.Sim,
                    cfop.TipoGeraCreditoPisCofins == GeraCreditoPisCofins.Sim);

            return operacaoFiscalConversao;
        }
    }
}
