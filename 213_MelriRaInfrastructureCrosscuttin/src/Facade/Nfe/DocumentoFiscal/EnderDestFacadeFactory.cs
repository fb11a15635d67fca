/*
 * Fluent builder that collects EnderDest values through Setar calls and passes them all to
 * EnderDestFacade in Criar. Each Setar call returns the same instance, so calls can be chained in
 * any order. Fields never set keep their defaults: null for strings and 0 for the codes. Criar
 * reads the fields at call time, so a reused builder carries earlier values into later calls.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EnderDestFacadeFactory
    {
        private string _logradouro;
        private string _numero;
        private string _complemento;
        private string _bairro;
        private int _codigoIbgeMunicipio;
        private string _municipio;
        private string _uf;
        private string _cep;
        private int _codigoBacen;
        private string _pais;
        private string _telefone;
        private bool _exterior;

        public EnderDestFacadeFactory SetarLogradouro(string logradouro)
        {
            _logradouro = HelperString.LimparEspacos(logradouro);

            return this;
        }

        public EnderDestFacadeFactory SetarNumero(string numero)
        {
            _numero = HelperString.LimparEspacos(numero);

            return this;
        }

        public EnderDestFacadeFactory SetarComplemento(string complemento)
        {
            _complemento = HelperString.LimparEspacos(complemento);

            return this;
        }

        public EnderDestFacadeFactory SetarBairro(string bairro)
        {
            _bairro = HelperString.LimparEspacos(bairro);

            return this;
        }

        public EnderDestFacadeFactory SetarCodigoIbgeMunicipio(int codigoIbgeMunicipio)
        {
            _codigoIbgeMunicipio = codigoIbgeMunicipio;

            return this;
        }

        public EnderDestFacadeFactory SetarMunicipio(string municipio)
        {
            _municipio = HelperString.LimparEspacos(municipio);

            return this;
        }

        public EnderDestFacadeFactory SetarUf(string uf)
        {
            // The UF is stored as passed, without the LimparEspacos call the other text setters
            // apply; the facade still runs its own chain on it.
            _uf = uf;

            return this;
        }

        public EnderDestFacadeFactory SetarCep(string cep)
        {
            _cep = HelperString.LimparEspacos(cep);

            return this;
        }

        public EnderDestFacadeFactory SetarCodigoBacen(int codigoBacen)
        {
            _codigoBacen = codigoBacen;

            return this;
        }

        public EnderDestFacadeFactory SetarPais(string pais)
        {
            _pais = HelperString.LimparEspacos(pais);

            return this;
        }

        public EnderDestFacadeFactory SetarTelefone(string telefone)
        {
            // Keeps the cleaned value only when it is non-null and longer than one character. A
            // null value, or a one-character result such as "9", becomes string.Empty instead.
            _telefone = HelperString.LimparEspacos(telefone) != null && HelperString.LimparEspacos(telefone).Length > 1 ? HelperString.LimparEspacos(telefone) : string.Empty;

            return this;
        }

        public EnderDestFacadeFactory SetarExterior(bool exterior)
        {
            _exterior = exterior;

            return this;
        }

        public IEnderDestFacade Criar()
        {
            // With _exterior false, every stored value is passed through unchanged.
            if (!_exterior)
                return new EnderDestFacade(_logradouro, _numero, _complemento, _bairro, _codigoIbgeMunicipio, _municipio, _uf, _cep, _codigoBacen, _pais, _telefone);

            // With _exterior true, the stored municipal code, municipio and UF are ignored and
            // replaced by the fixed 9999999, "EXTERIOR" and "EX". Every other field still comes
            // from the builder.
            return new EnderDestFacade(_logradouro, _numero, _complemento, _bairro, 9999999, "EXTERIOR", "EX", _cep, _codigoBacen, _pais, _telefone);
        }
    }
}
