/*
 * Maps email configuration records to EmailModeloConversao objects, copying Id, Descricao, Assunto
 * and Corpo through SetarEmailModelo. The list method uses Select, so projection is deferred:
 * nothing runs until the result is enumerated, and each enumeration builds new objects.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.ServiceG5.Objects.GerenciadorDeEmail;

namespace TalriBex.FrameworkG5.Projections.Configuracoes
{
    public static class EmailModeloProjection
    {
        public static IEnumerable<EmailModeloConversao> ProjectListModelAsConversao(this IEnumerable<ConfiguracaoDeEmail> configuracaoDeEmails)
        {
            return configuracaoDeEmails.Select(ProjectModelAsConversao);
        }

        private static EmailModeloConversao ProjectModelAsConversao(ConfiguracaoDeEmail configuracaoDeEmail)
        {
            var emailModeloConversao = new EmailModeloConversao();

            emailModeloConversao.SetarEmailModelo(configuracaoDeEmail.Id, configuracaoDeEmail.Descricao, configuracaoDeEmail.Assunto, configuracaoDeEmail.Corpo);

            return emailModeloConversao;
        }
    }
}
