/*
 * Builds an EmailModelo domain object from its conversion model, copying description, body and
 * subject through the fluent factory.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Configuracoes
{
    public static class EmailModeloProjection
    {
        /// <summary>
        /// Values pass through as they are, with no null fallback.
        /// </summary>
        public static EmailModelo RetornaObjetoEmailModelo(this Models.Configuracoes.EmailModeloConversao emailModeloConversao)
        {
            return FluentFactory<EmailModeloFactory>
                .Init()
                .SetarDescricao(emailModeloConversao.Descricao)
                .SetarCorpo(emailModeloConversao.Corpo)
                .SetarAssunto(emailModeloConversao.Assunto)
                .Criar();
        }
    }
}
