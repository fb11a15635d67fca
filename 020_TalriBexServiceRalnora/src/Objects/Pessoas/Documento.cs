/*
 * Holds a person's Cnpj, Cpf, Ie and Rg, filled from customer, supplier or carrier data. Cnpj and
 * Cpf are re-derived only while neither stored value validates, and Ie and Rg only while empty.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Documento
    {
        /// <summary>
        /// This is true once the stored Cnpj or Cpf passes validation, and from then on both are
        /// frozen against later sources.
        /// </summary>
        private bool DocumentoValido => Cnpj.ValidarCnpj() || Cpf.ValidarCpf();

        public string Cnpj { get; private set; }
        public string Cpf { get; private set; }
        public string Ie { get; private set; }
        public string Rg { get; private set; }

        public void SetarDocumentoCliente(Cliente cliente)
        {
            if (!DocumentoValido)
            {
                // Cnpj_Cnpf is stripped of symbols and spaces, then placed in whichever of Cnpj or
                // Cpf its validator accepts, and the other is set empty.
                string doc = cliente.Cnpj_Cnpf.RetirarCaracterEspecial().RemoverEspacosEmBranco();
                Cnpj = doc.ValidarCnpj() ? doc : string.Empty;
                Cpf = doc.ValidarCpf() ? doc : string.Empty;
            }

            if (Ie.IsNullOrEmpty())
            {
                // A first letter of C or I, in any case, sends Ie_Rg to Ie; N sends it to Rg
                // below.
                Ie = cliente.IndIeDest.ToUpper().StartsWith("C") || cliente.IndIeDest.ToUpper().StartsWith("I") ? cliente.Ie_Rg : string.Empty;
            }

            if (Rg.IsNullOrEmpty())
            {
                Rg = cliente.IndIeDest.ToUpper().StartsWith("N") ? cliente.Ie_Rg : string.Empty;
            }
        }

        public void SetarDocumentoFornecedor(Fornecedor fornecedor)
        {
            if (!DocumentoValido)
            {
                string doc = fornecedor.Cnpj_Cnpf.RetirarCaracterEspecial().RemoverEspacosEmBranco();
                Cnpj = doc.ValidarCnpj() ? doc : string.Empty;
                Cpf = doc.ValidarCpf() ? doc : string.Empty;
            }

            if (Ie.IsNullOrEmpty())
            {
                // Here the document kind decides: a valid Cnpj sends Ie_Rg to Ie, and a valid Cpf
                // sends it to Rg.
                Ie = Cnpj.ValidarCnpj() ? fornecedor.Ie_Rg : string.Empty;
            }

            if (Rg.IsNullOrEmpty())
            {
                Rg = Cpf.ValidarCpf() ? fornecedor.Ie_Rg : string.Empty;
            }
        }

        public void SetarDocumentoTransporte(Transporte transporte)
        {
            if (!DocumentoValido)
            {
                string doc = transporte.Cnpj.RetirarCaracterEspecial().RemoverEspacosEmBranco();
                Cnpj = doc.ValidarCnpj() ? doc : string.Empty;
            }

            if (Ie.IsNullOrEmpty())
            {
                Ie = transporte.Ie;
            }
        }
    }
}
