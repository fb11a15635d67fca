/*
 * Gathers a main address and an NF-e address from client, supplier or employee records. Each
 * private setter keeps the first non-blank value it sees, so calling several Setar methods on one
 * instance fills gaps without overwriting. Employees only provide a main address.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Email
    {
        public void SetarEmailCliente(Tb_Cliente cliente)
        {
            SetarEmailPrincipal(cliente.Email_Cont);
            SetarEmailNfe(cliente.Email_Nfe);
        }

        public void SetarEmailFornecedor(Tb_Fornecedor fornecedor)
        {
            SetarEmailPrincipal(fornecedor.Email_Cont);
            SetarEmailNfe(fornecedor.Email_Nfe);
        }

        public void SetarEmailFuncionario(Tb_Funcionario funcionario)
        {
            SetarEmailPrincipal(funcionario.Email);
        }

        private void SetarEmailPrincipal(string enderecoPrincipal)
        {
            if (EnderecoPrincipal.IsNotNullOrEmpty())
                return;

            // A value that is empty after removing whitespace, such as "   ", is ignored so a
            // later source can still fill the field.
            if (enderecoPrincipal.RemoverEspacosEmBranco().IsNullOrEmpty())
                return;

            // The value is stored as received, so surrounding spaces are kept; the stripped copy
            // is used only for the check.
            EnderecoPrincipal = enderecoPrincipal;
        }

        private void SetarEmailNfe(string enderecoNfe)
        {
            if (EnderecoNfe.IsNotNullOrEmpty())
                return;

            if (enderecoNfe.RemoverEspacosEmBranco().IsNullOrEmpty())
                return;

            EnderecoNfe = enderecoNfe;
        }

        public string EnderecoPrincipal { get; private set; }
        public string EnderecoNfe { get; private set; }
    }
}
