/*
 * Converts Impressora models to ImpressoraConversao objects holding Id, description, path and
 * paper-feed value. The extension builds the whole list, so every conversion runs before it
 * returns. A failure logs the printer and rethrows with its Id in the message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Impressoras;
using TalriBex.ServiceG5.Objects.Impressoras;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections
{
    public static class ImpressoraProjection
    {
        public static IEnumerable<ImpressoraConversao> ProjectListModelAsConversao(this IEnumerable<Impressora> impressoras)
        {
            return impressoras.Select(impressora => { return ProjectModelAsConversao(impressora); }).ToList();
        }

        private static ImpressoraConversao ProjectModelAsConversao(Impressora impressora)
        {
            try
            {
                var impressoraConversao = new ImpressoraConversao();

                impressoraConversao.SetarImpressora(impressora.Id, impressora.Descricao, impressora.Caminho, impressora.AvancoPapel);

                return impressoraConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(impressora);
                // The new exception keeps only the caught exception's inner exception, not the
                // caught exception itself.
                throw new Exception(string.Format("{0} - Id Impressora - {1}", ex.Message, impressora.Id), ex.InnerException);
            }
        }
    }
}
