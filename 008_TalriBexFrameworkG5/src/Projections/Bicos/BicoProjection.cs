/*
 * Converts service-layer Bico objects into framework BicoConversao models, one per input, and tags
 * any conversion failure with the failing Bico's Id.
 */
using TalriBex.ServiceG5.Objects.Bicos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Bicos
{
    public static class BicoProjection
    {

        /// <summary>
        /// Select is lazy, so each Bico is converted, and any failure raised, only when the result
        /// is enumerated.
        /// </summary>
        public static IEnumerable<Framework.Models.Cadastros.Bicos.BicoConversao> ProjectListModelAsConversao(this IEnumerable<Bico> bicos)
        {
            return bicos.Select(ProjectModelAsConversao);
        }

        private static Framework.Models.Cadastros.Bicos.BicoConversao ProjectModelAsConversao(Bico bico)
        {
            try
            {
                var bicoConversao = new Framework.Models.Cadastros.Bicos.BicoConversao();
                bicoConversao.SetarBico(bico.Id, bico.Ativo, bico.Numero, bico.BicoNoConcentrador, bico.PosicaoRetorno, bico.ProdutoEmpresaId, bico.TabelaPrecoId);
                return bicoConversao;
            }
            catch (Exception ex)
            {
                Framework.Errors.ErrorInfo.GerarLog(bico);
                // After logging the Bico, this rethrows with its Id added to the message; the new
                // exception's inner exception is the caught exception's inner exception, not the
                // caught exception.
                throw new Exception($"{ex.Message} - Id Bico - {bico.Id}", ex.InnerException);
            }
        }
    }
}
