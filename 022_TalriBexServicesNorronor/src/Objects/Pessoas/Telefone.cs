/*
 * Collects phone, mobile and fax numbers from whichever sources are applied: customer and supplier
 * give phone and mobile, and the carrier gives phone and fax. Each number keeps the first source
 * whose value still has content after ApenasNumeros, and that cleaned form is what gets stored.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServicesNorronor.Objects.Pessoas
{
    public class Telefone
    {
        public void SetarTelefoneCliente(TCliente cliente)
        {
            this.SetarNumeroTelefone(cliente.telefone);
            this.SetarNumeroCelular(cliente.celular);
        }

        public void SetarTelefoneFornecedor(TFornecedor fornecedor)
        {
            this.SetarNumeroTelefone(fornecedor.telefone);
            this.SetarNumeroCelular(fornecedor.celular);
        }

        public void SetarTelefoneTransporte(TTransportadora transportadora)
        {
            this.SetarNumeroTelefone(transportadora.telefone);
            this.SetarNumeroFax(transportadora.fax);
        }

        private void SetarNumeroTelefone(string numeroTelefone)
        {
            // The first source with a number wins; later sources cannot replace it.
            if (this.NumeroTelefone.IsNotNullOrEmpty())
                return;

            // A value that is empty after cleaning is skipped, which leaves the slot open for a
            // later source.
            if (string.IsNullOrEmpty(numeroTelefone.ApenasNumeros()))
                return;

            this.NumeroTelefone = numeroTelefone.ApenasNumeros();
        }

        private void SetarNumeroCelular(string numeroCelular)
        {
            if (this.NumeroCelular.IsNotNullOrEmpty())
                return;

            if (string.IsNullOrEmpty(numeroCelular.ApenasNumeros()))
                return;

            this.NumeroCelular = numeroCelular.ApenasNumeros();
        }

        private void SetarNumeroFax(string numeroFax)
        {
            if (this.NumeroFax.IsNotNullOrEmpty())
                return;

            if (string.IsNullOrEmpty(numeroFax.ApenasNumeros()))
                return;

            this.NumeroFax = numeroFax.ApenasNumeros();
        }

        public string NumeroTelefone { get; private set; }

        public string NumeroCelular { get; private set; }

        public string NumeroFax { get; private set; }
    }
}
