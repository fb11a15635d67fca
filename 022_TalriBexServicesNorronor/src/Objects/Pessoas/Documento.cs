/*
 * Merges tax and identity numbers from client, supplier or carrier records into one Documento.
 * CNPJ and CPF are replaced together, and only while neither of them validates. IE, RG and IM are
 * filled only while still empty. So the first usable value seen for each one is kept, and later
 * calls cannot overwrite it.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServicesNorronor.Objects.Pessoas {
    public class Documento {
        public void SetarDocumentoCliente(TCliente cliente) {
            // The client's Cnpj and Cpf are copied without validation, so an invalid pair can be
            // stored and a later call may still replace it.
            if (!DocumentoValido) {
                Cnpj = cliente.Cnpj;
                Cpf = cliente.Cpf;
            }

            if (Ie.IsNullOrEmpty()) Ie = cliente.Ie;
            if (Rg.IsNullOrEmpty()) Rg = cliente.Rg;
            if (Im.IsNullOrEmpty()) Im = cliente.Im;
        }

        public void SetarDocumentoFornecedor(TFornecedor fornecedor) {
            if (!DocumentoValido) {
                // Each number is checked on its own: a valid CPF with an invalid CNPJ keeps the
                // CPF and blanks the CNPJ.
                Cnpj = fornecedor.Cnpj.ValidarCnpj() ? fornecedor.Cnpj : string.Empty;
                Cpf = fornecedor.Cpf.ValidarCpf() ? fornecedor.Cpf : string.Empty;
            }

            if (Ie.IsNullOrEmpty()) Ie = fornecedor.Ie;
            if (Rg.IsNullOrEmpty()) Rg = fornecedor.Rg;
        }

        public void SetarDocumentoTransporte(TTransportadora transportadora) {
            if (!DocumentoValido) {
                Cnpj = transportadora.Cnpj.ValidarCnpj() ? transportadora.Cnpj : string.Empty;
                Cpf = transportadora.Cpf.ValidarCpf() ? transportadora.Cpf : string.Empty;
            }

            if (Ie.IsNullOrEmpty()) Ie = transportadora.Ie;
        }

        public string Cnpj { get; private set; }
        public string Cpf { get; private set; }
        public string Ie { get; private set; }
        public string Rg { get; private set; }
        public string Im { get; private set; }
        private bool DocumentoValido => Cnpj.ValidarCnpj() || Cpf.ValidarCpf();
    }
}
