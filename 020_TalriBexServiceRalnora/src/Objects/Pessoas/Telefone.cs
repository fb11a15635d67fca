/*
 * Collects a party's phone, mobile, fax and contact from client, supplier or carrier rows. Each
 * setter ignores empty values and the empty input-mask patterns. A rejected value leaves the
 * property as it was, so applying a second source never erases a number already taken from the
 * first.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Telefone
    {
        public void SetarTelefoneCliente(Cliente cliente)
        {
            // ToStringEmpty and Trim are applied before the checks, so padded masks and null
            // values are normalized first.
            SetarNumeroTelefone(cliente.Telefone.ToStringEmpty().Trim());
            SetarNumeroCelular(cliente.Celular.ToStringEmpty().Trim());
            SetarNumeroFax(cliente.Fax.ToStringEmpty().Trim());
            SetarContato(cliente.Contato.ToStringEmpty().Trim());
        }

        public void SetarTelefoneFornecedor(Fornecedor fornecedor)
        {
            SetarNumeroTelefone(fornecedor.Telefone.ToStringEmpty().Trim());
            SetarNumeroCelular(fornecedor.Celular.ToStringEmpty().Trim());
            SetarNumeroFax(fornecedor.Fax.ToStringEmpty().Trim());
            SetarContato(fornecedor.Contato.ToStringEmpty().Trim());
        }

        public void SetarTelefoneTransporte(Transporte transporte)
        {
            // The carrier phone is passed without trimming, and the carrier row supplies no
            // mobile, fax or contact.
            SetarNumeroTelefone(transporte.Telefone);
        }

        private void SetarNumeroTelefone(string numeroTelefone)
        {
            // Any number starting with either empty mask is rejected.
            if (string.IsNullOrEmpty(numeroTelefone) || numeroTelefone.StartsWith("(0xx  )    -") || numeroTelefone.StartsWith("( xx  )    -"))
            {
                return;
            }

            NumeroTelefone = numeroTelefone;
        }

        private void SetarNumeroCelular(string numeroCelular)
        {
            // The first mask must match the whole value here, while the second mask is rejected as
            // a prefix. The same holds for fax.
            if (string.IsNullOrEmpty(numeroCelular) || numeroCelular.Equals("(0xx  )    -") || numeroCelular.StartsWith("( xx  )    -"))
            {
                return;
            }

            NumeroCelular = numeroCelular;
        }

        private void SetarNumeroFax(string numeroFax)
        {
            if (string.IsNullOrEmpty(numeroFax) || numeroFax.Equals("(0xx  )    -") || numeroFax.StartsWith("( xx  )    -"))
            {
                return;
            }

            NumeroFax = numeroFax;
        }

        private void SetarContato(string contato)
        {
            // Only null or empty contacts are ignored. Content is not checked.
            if (string.IsNullOrEmpty(contato))
            {
                return;
            }

            Contato = contato;
        }

        public string NumeroTelefone { get; private set; }
        public string NumeroCelular { get; private set; }
        public string NumeroFax { get; private set; }
        public string Contato { get; private set; }
    }
}
