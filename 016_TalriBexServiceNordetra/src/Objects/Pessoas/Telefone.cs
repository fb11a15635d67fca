/*
 * Builds display phone strings from the raw area-code and number fields of clients, suppliers and
 * employees. ObterNumeroDdd picks a cleaned area code, falling back to the city's DDD, and
 * ObterNumeroCompleto joins it to the number. Each public Setar method maps one source's fields
 * onto the five properties, and the private setters keep the first non-blank value, so when Pessoa
 * calls client, supplier, then employee, earlier sources win field by field.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Telefone
    {
        /// <summary>
        /// Both inputs are stripped of letters, special characters and spaces. The record's own DDD
        /// wins when at least two characters remain; otherwise a non-empty city DDD is used, else
        /// empty. For example ddd "1" with city "11" gives "11", while ddd "21" gives "21" whatever
        /// the city.
        /// </summary>
        private string ObterNumeroDdd(string ddd, string dddCidade)
        {
            var numeroDdd = ddd.RemoverLetras().RetirarCaracterEspecial().RemoverEspacosEmBranco();
            var numeroDddCidade = dddCidade.RemoverLetras().RetirarCaracterEspecial().RemoverEspacosEmBranco();

            if (numeroDdd?.Length >= 2)
            {
                return numeroDdd;
            }

            if (numeroDddCidade.IsNotNullOrEmpty())
            {
                return numeroDddCidade;
            }

            return string.Empty;
        }

        /// <summary>
        /// An empty number yields empty even when a DDD exists; otherwise they are joined by a
        /// space and trimmed, so "11" with "9999-0000" gives "11 9999-0000" and an empty DDD gives
        /// just the number.
        /// </summary>
        private string ObterNumeroCompleto(string ddd, string numero)
        {
            if (!numero.IsNotNullOrEmpty())
            {
                return string.Empty;
            }

            return $"{ddd} {numero}".Trim();
        }

        public string NumeroTelefonePrincipal { get; private set; }
        public string NumeroTelefoneComercial { get; private set; }
        public string NumeroCelular { get; private set; }
        public string NumeroFax { get; private set; }
        public string Contato { get; private set; }

        /// <summary>
        /// Residential fields feed NumeroTelefonePrincipal; every phone falls back to the same city
        /// DDD.
        /// </summary>
        public void SetarTelefoneCliente(Tb_Cliente cliente)
        {
            var dddCelular = ObterNumeroDdd(cliente.Ddd_Celul, cliente.CidadeSis?.Ddd);
            var dddPrincipal = ObterNumeroDdd(cliente.Ddd_Resid, cliente.CidadeSis?.Ddd);
            var dddComercial = ObterNumeroDdd(cliente.Ddd_Comer, cliente.CidadeSis?.Ddd);
            var dddFax = ObterNumeroDdd(cliente.Ddd_Fax, cliente.CidadeSis?.Ddd);

            var numeroPrincipal = ObterNumeroCompleto(dddPrincipal, cliente.Fone_Resid);
            var numeroComercial = ObterNumeroCompleto(dddComercial, cliente.Fone_Comer);
            var numeroCelular = ObterNumeroCompleto(dddCelular, cliente.Fone_Celul);
            var numeroFax = ObterNumeroCompleto(dddFax, cliente.Fone_Fax);

            SetarNumeroTelefonePrincipal(numeroPrincipal);
            SetarNumeroTelefoneComercial(numeroComercial);
            SetarNumeroCelular(numeroCelular);
            SetarNumeroFax(numeroFax);
            SetarContato(cliente.Contato);
        }

        /// <summary>
        /// Suppliers have no residential phone, so NumeroTelefonePrincipal is left for another
        /// source.
        /// </summary>
        public void SetarTelefoneFornecedor(Tb_Fornecedor fornecedor)
        {
            var dddCelular = ObterNumeroDdd(fornecedor.Ddd_Celul, fornecedor.CidadeSis?.Ddd);
            var dddComercial = ObterNumeroDdd(fornecedor.Ddd_Comer, fornecedor.CidadeSis?.Ddd);
            var dddFax = ObterNumeroDdd(fornecedor.Ddd_Fax, fornecedor.CidadeSis?.Ddd);

            var numeroComercial = ObterNumeroCompleto(dddComercial, fornecedor.Fone_Comer);
            var numeroCelular = ObterNumeroCompleto(dddCelular, fornecedor.Fone_Celul);
            var numeroFax = ObterNumeroCompleto(dddFax, fornecedor.Fone_Fax);

            SetarNumeroTelefoneComercial(numeroComercial);
            SetarNumeroCelular(numeroCelular);
            SetarNumeroFax(numeroFax);
            SetarContato(fornecedor.Contato);
        }

        /// <summary>
        /// One DDD serves both phone and mobile; no commercial number, fax or contact is set here.
        /// </summary>
        public void SetarTelefoneFuncionario(Tb_Funcionario funcionario)
        {
            var ddd = ObterNumeroDdd(funcionario.Ddd, funcionario.CidadeSis?.Ddd);
            var numeroPrincipal = ObterNumeroCompleto(ddd, funcionario.Fone);
            var numeroCelular = ObterNumeroCompleto(ddd, funcionario.Celular);

            SetarNumeroTelefonePrincipal(numeroPrincipal);
            SetarNumeroCelular(numeroCelular);
        }

        /// <summary>
        /// Keeps an existing value and ignores input that is empty once spaces are removed; a
        /// stored value keeps its original spacing. The setters below follow the same rule.
        /// </summary>
        private void SetarNumeroTelefonePrincipal(string numeroTelefone)
        {
            if (NumeroTelefonePrincipal.IsNotNullOrEmpty()) { return; }
            if (numeroTelefone.RemoverEspacosEmBranco().IsNullOrEmpty()) { return; }
            NumeroTelefonePrincipal = numeroTelefone;
        }

        private void SetarNumeroTelefoneComercial(string numeroTelefone)
        {
            if (NumeroTelefoneComercial.IsNotNullOrEmpty()) { return; }
            if (numeroTelefone.RemoverEspacosEmBranco().IsNullOrEmpty()) { return; }
            NumeroTelefoneComercial = numeroTelefone;
        }

        private void SetarNumeroCelular(string numeroCelular)
        {
            if (NumeroCelular.IsNotNullOrEmpty()) { return; }
            if (numeroCelular.RemoverEspacosEmBranco().IsNullOrEmpty()) { return; }
            NumeroCelular = numeroCelular;
        }

        private void SetarNumeroFax(string numeroFax)
        {
            if (NumeroFax.IsNotNullOrEmpty()) { return; }
            if (numeroFax.RemoverEspacosEmBranco().IsNullOrEmpty()) { return; }
            NumeroFax = numeroFax;
        }

        private void SetarContato(string contato)
        {
            if (Contato.IsNotNullOrEmpty()) { return; }
            if (contato.RemoverEspacosEmBranco().IsNullOrEmpty()) { return; }
            Contato = contato;
        }
    }
}
