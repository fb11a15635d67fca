/*
 * Collects a person's documents (CNPJ, CPF, IE, RG, foreign id) from client, supplier or employee
 * records. The Setar methods can be called in sequence on one instance. A field that already holds
 * a value is kept, so the first valid CNPJ/CPF and the first non-empty IE/RG win.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Documento
    {
        public string Cnpj { get; private set; }
        public string Cpf { get; private set; }
        public string Ie { get; private set; }
        public string Rg { get; private set; }
        public string IdEstrangeiro { get; set; }

        /// <summary>
        /// True when either number passes its check digits, so one valid CNPJ is enough to lock
        /// both Cnpj and Cpf.
        /// </summary>
        private bool DocumentoValido => HelperExtensions.ValidarCnpj(Cnpj) || HelperExtensions.ValidarCpf(Cpf);


        public void SetarDocumentoCliente(Tb_Cliente cliente)
        {
            if (!DocumentoValido)
            {
                // Both are overwritten together, and a client with no Juridica or Fisica row
                // leaves that field null.
                Cnpj = cliente.Juridica?.Cnpj;
                Cpf = cliente.Fisica?.Cpf;
            }

            if (Ie.IsNullOrEmpty())
                Ie = cliente.Juridica?.Insc_Estad;

            if (Rg.IsNullOrEmpty())
                Rg = cliente.Fisica?.Identidade;

            // Unlike the other fields, this is replaced on every client call, even with null.
            IdEstrangeiro = cliente.Adicional?.Id_Estrang;

        }

        public void SetarDocumentoFornecedor(Tb_Fornecedor fornecedor)
        {
            if (!DocumentoValido)
                Cnpj = fornecedor.Cnpj;

            if (Ie.IsNullOrEmpty())
                Ie = fornecedor.Insc_Estad;
        }

        public void SetarDocumentoFuncionario(Tb_Funcionario funcionario)
        {
            if (!DocumentoValido)
                Cpf = funcionario.Cpf;

            if (Rg.IsNullOrEmpty())
                Rg = funcionario.Rg;
        }
    }
}
