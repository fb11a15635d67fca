/*
 * Keeps the first non-blank email offered by a client, supplier or carrier record. Once Endereco
 * holds a value, every later call is ignored.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServicesNorronor.Objects.Pessoas {
    public class Email {
        public void SetarEmailCliente(TCliente cliente) {
            SetarEmail(cliente.email);
        }

        public void SetarEmailFornecedor(TFornecedor fornecedor) {
            SetarEmail(fornecedor.email);
        }

        public void SetarEmailTransporte(TTransportadora transportadora) {
            SetarEmail(transportadora.email);
        }

        private void SetarEmail(string endereco) {
            if (Endereco.IsNotNullOrEmpty()) {
                return;
            }

            // Only the whitespace-stripped copy is tested; the original string, spaces included,
            // is what gets stored.
            if (endereco.RemoverEspacosEmBranco().IsNullOrEmpty()) {
                return;
            }

            Endereco = endereco;
        }

        public string Endereco { get; private set; }
    }
}
