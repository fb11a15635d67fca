/*
 * Checks that building an Email from its fluent draft gives a snapshot. Later edits to the draft's
 * subject or attachments do not reach the email that was already built.
 */
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Xunit;

namespace Suite.Tests.Mvvm
{
    public class EmailTests
    {
        [Fact]
        public void A_built_email_keeps_the_draft_as_it_was_when_built()
        {
            var recibo = new AnexoEmail("/tmp/recibo.pdf", "Recibo.pdf");
            var rascunho = Email.Criar()
                .ComAssunto("Recibo")
                .ComEmailDestinatario("cliente@exemplo.com.br")
                .ComAnexos(new Lista<AnexoEmail>(new[] { recibo }));

            var email = rascunho.Build();
            // The draft now holds two attachments while the built email still holds one, so the
            // test fails if Build shares the draft's Lista.
            rascunho.AdicionarAnexo(new AnexoEmail("/tmp/boleto.pdf", "Boleto.pdf"));
            rascunho.ComAssunto("Boleto");

            Assert.Equal("Recibo", email.Assunto);
            Assert.Equal("cliente@exemplo.com.br", email.EmailDestinatario);
            Assert.Equal(new[] { recibo }, email.Anexos.Itens);
            Assert.Equal(2, rascunho.Anexos.Numero);
        }
    }
}
