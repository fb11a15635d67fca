/*
 * Keeps the first usable e-mail address given by a customer, supplier or carrier; once it is set,
 * later calls leave it unchanged.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Email
    {
        public string Endereco { get; private set; }

        public void SetarEmailCliente(Cliente cliente)
        {
            SetarEmail(cliente.Email);
        }

        public void SetarEmailFornecedor(Fornecedor fornecedor)
        {
            SetarEmail(fornecedor.Email);
        }

        public void SetarEmailTransporte(Transporte transporte)
        {
            SetarEmail(transporte.Email);
        }

        private void SetarEmail(string endereco)
        {
            if (Endereco.IsNotNullOrEmpty())
                return;

            // A blank or whitespace-only address is skipped, but an accepted one is stored as
            // given, spaces included.
            if (endereco.RemoverEspacosEmBranco().IsNullOrEmpty())
                return;

            Endereco = endereco;
        }
    }
}
