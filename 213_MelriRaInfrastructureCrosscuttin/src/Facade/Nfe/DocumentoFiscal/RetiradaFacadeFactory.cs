/*
 * Collects withdrawal data through chained setters and builds a RetiradaBaseFacade only when a CPF
 * or CNPJ is present; otherwise Criar returns null, so callers must expect no facade. Most text
 * setters pass values through LimparEspacos, but CPF, CNPJ and UF are stored raw, and all of the
 * heavier normalization happens in RetiradaBaseFacade. The municipality and country codes are
 * plain ints that default to zero when never set.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class RetiradaFacadeFactory
    {
        /// <summary>
        /// All fields start as null or zero, and the builder is never reset, so values persist
        /// across Criar calls.
        /// </summary>
        private string _cpf;
        private string _cnpj;
        private string _nome;
        private string _logradouro;
        private string _numero;
        private string _complemento;
        private string _bairro;
        private int _codigoIBGEMunicipio;
        private string _municipio;
        private string _uf;
        private string _cep;
        private int _codigoBacen;
        private string _pais;
        private string _telefone;
        private string _email;
        private string _ie;

        /// <summary>
        /// CPF and CNPJ are kept untouched here, and RetiradaBaseFacade reduces them to the allowed
        /// characters and length.
        /// </summary>
        public RetiradaFacadeFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        public RetiradaFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public RetiradaFacadeFactory SetarNome(string nome)
        {
            _nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public RetiradaFacadeFactory SetarLogradouro(string logradouro)
        {
            _logradouro = HelperString.LimparEspacos(logradouro);
            return this;
        }

        public RetiradaFacadeFactory SetarNumero(string numero)
        {
            _numero = HelperString.LimparEspacos(numero);
            return this;
        }

        public RetiradaFacadeFactory SetarComplemento(string complemento)
        {
            _complemento = HelperString.LimparEspacos(complemento);
            return this;
        }

        public RetiradaFacadeFactory SetarBairro(string bairro)
        {
            _bairro = HelperString.LimparEspacos(bairro);
            return this;
        }

        public RetiradaFacadeFactory SetarCodigoIBGEMunicipio(int codigoIbge)
        {
            _codigoIBGEMunicipio = codigoIbge;
            return this;
        }

        public RetiradaFacadeFactory SetarMunicipio(string municipio)
        {
            _municipio = HelperString.LimparEspacos(municipio);
            return this;
        }

        /// <summary>
        /// UF is also stored raw, unlike the other text fields.
        /// </summary>
        public RetiradaFacadeFactory SetarUf(string uf)
        {
            _uf = uf;
            return this;
        }

        public RetiradaFacadeFactory SetarCep(string cep)
        {
            _cep = HelperString.LimparEspacos(cep);
            return this;
        }

        public RetiradaFacadeFactory SetarCodigoBacen(int codigoBacen)
        {
            _codigoBacen = codigoBacen;
            return this;
        }

        public RetiradaFacadeFactory SetarPais(string pais)
        {
            _pais = HelperString.LimparEspacos(pais);
            return this;
        }

        public RetiradaFacadeFactory SetarTelefone(string telefone)
        {
            _telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public RetiradaFacadeFactory SetarEmail(string email)
        {
            _email = HelperString.LimparEspacos(email);
            return this;
        }

        public RetiradaFacadeFactory SetarIe(string ie)
        {
            _ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public IRetiradaFacade Criar()
        {
            // Only whether CPF and CNPJ are blank is checked. A whitespace-only CPF with no CNPJ
            // returns null, while a CPF of "abc" passes here and is left to RetiradaBaseFacade's
            // filtering. No other field is required, and when both identifiers are set both are
            // forwarded.
            if (string.IsNullOrWhiteSpace(_cpf) && string.IsNullOrWhiteSpace(_cnpj))
            {
                return null;
            }

            // The arguments are positional and many are strings, so their order must match the
            // RetiradaBaseFacade constructor exactly.
            return new RetiradaBaseFacade(_cpf, _cnpj, _nome, _logradouro, _numero, _complemento, _bairro, _codigoIBGEMunicipio, _municipio, _uf, _cep, _codigoBacen, _pais, _telefone,
                _email, _ie);
        }
    }
}
