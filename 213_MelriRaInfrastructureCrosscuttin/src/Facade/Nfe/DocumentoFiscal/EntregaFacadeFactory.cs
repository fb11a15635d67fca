/*
 * Fluent builder for EntregaBaseFacade in which each Setar call stores one value and returns the
 * same instance for chaining. Criar either returns null or passes all seventeen stored values to
 * the facade. Most text setters apply LimparEspacos first, but CPF, CNPJ and UF are stored as
 * passed and handled only by the facade's chains. Unset strings stay null and the two codes stay
 * 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper; 

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EntregaFacadeFactory
    {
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
        private string _idEstrangeiro;

        public EntregaFacadeFactory SetarCpf(string cpf)
        {
            // Stored raw; the facade reduces it with ApenasNumeros and cuts it to 11.
            _cpf = cpf;

            return this;
        }

        public EntregaFacadeFactory SetarCnpj(string cnpj)
        {
            // Stored raw; the facade passes it through RemoveCaracteresAlfanumerico and cuts it to
            // 14.
            _cnpj = cnpj;

            return this;
        }

        public EntregaFacadeFactory SetarNome(string nome)
        {
            _nome = HelperString.LimparEspacos(nome);

            return this;
        }

        public EntregaFacadeFactory SetarLogradouro(string logradouro)
        {
            _logradouro = HelperString.LimparEspacos(logradouro);

            return this;
        }

        public EntregaFacadeFactory SetarNumero(string numero)
        {
            _numero = HelperString.LimparEspacos(numero);

            return this;
        }

        public EntregaFacadeFactory SetarComplemento(string complemento)
        {
            _complemento = HelperString.LimparEspacos(complemento);

            return this;
        }

        public EntregaFacadeFactory SetarBairro(string bairro)
        {
            _bairro = HelperString.LimparEspacos(bairro);

            return this;
        }

        public EntregaFacadeFactory SetarCodigoIBGEMunicipio(int codigoIbge)
        {
            _codigoIBGEMunicipio = codigoIbge;

            return this;
        }

        public EntregaFacadeFactory SetarMunicipio(string municipio)
        {
            _municipio = HelperString.LimparEspacos(municipio);

            return this;
        }

        public EntregaFacadeFactory SetarUf(string uf)
        {
            _uf = uf;

            return this;
        }

        public EntregaFacadeFactory SetarCep(string cep)
        {
            _cep = HelperString.LimparEspacos(cep);

            return this;
        }

        public EntregaFacadeFactory SetarCodigoBacen(int codigoBacen)
        {
            _codigoBacen = codigoBacen;

            return this;
        }

        public EntregaFacadeFactory SetarPais(string pais)
        {
            _pais = HelperString.LimparEspacos(pais);

            return this;
        }

        public EntregaFacadeFactory SetarTelefone(string telefone)
        {
            _telefone = HelperString.LimparEspacos(telefone);

            return this;
        }

        public EntregaFacadeFactory SetarEmail(string email)
        {
            _email = HelperString.LimparEspacos(email);

            return this;
        }

        public EntregaFacadeFactory SetarIe(string ie)
        {
            _ie = HelperString.LimparEspacos(ie);

            return this;
        }

        public EntregaFacadeFactory SetarIdEntrageiro(string idEstrangeiro)
        {
            // This value decides two things: whether Criar builds anything when CPF and CNPJ are
            // blank, and whether the facade applies IsEmptyUseNull to CNPJ.
            _idEstrangeiro = HelperString.LimparEspacos(idEstrangeiro);

            return this;
        }

        /// <summary>
        /// Callers must handle a null result.
        /// </summary>
        public IEntregaFacade Criar()
        {
            // Returns null when the raw CPF, the raw CNPJ and the cleaned idEstrangeiro are all
            // null, empty or whitespace. A builder given only address fields yields null, while
            // one with just a CPF, however short, yields a facade.
            if (string.IsNullOrWhiteSpace(_cpf) && string.IsNullOrWhiteSpace(_cnpj) && string.IsNullOrWhiteSpace(_idEstrangeiro))
                return null;

            // Arguments follow the facade constructor's order exactly, so a new field must take
            // the same position in both lists.
            return new EntregaBaseFacade(_cpf, _cnpj, _nome, _logradouro, _numero, _complemento, _bairro, _codigoIBGEMunicipio, _municipio, _uf, _cep, _codigoBacen, _pais, _telefone, _email, _ie, _idEstrangeiro);
        }
    }
}
