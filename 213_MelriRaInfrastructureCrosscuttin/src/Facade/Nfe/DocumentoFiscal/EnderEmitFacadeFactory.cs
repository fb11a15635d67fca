/*
 * Fluent builder for EnderEmitFacade in which each Setar call stores one value, mostly after
 * LimparEspacos, and returns the same instance. Criar passes all eleven stored values in
 * constructor order, and unset fields stay null or 0. There is no _exterior switch, so the
 * municipal code, municipio and UF are always the ones set here.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EnderEmitFacadeFactory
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

        public EnderEmitFacadeFactory SetarLogradouro(string logradouro)
        {
            _logradouro = HelperString.LimparEspacos(logradouro);

            return this;
        }

        public EnderEmitFacadeFactory SetarNumero(string numero)
        {
            _numero = HelperString.LimparEspacos(numero);

            return this;
        }

        public EnderEmitFacadeFactory SetarComplemento(string complemento)
        {
            _complemento = HelperString.LimparEspacos(complemento);

            return this;
        }

        public EnderEmitFacadeFactory SetarBairro(string bairro)
        {
            _bairro = HelperString.LimparEspacos(bairro);

            return this;
        }

        public EnderEmitFacadeFactory SetarCodigoIbgeMunicipio(int codigoIbgeMunicipio)
        {
            // Stored unchanged; 0 is passed on if this is never called.
            _codigoIbgeMunicipio = codigoIbgeMunicipio;

            return this;
        }

        public EnderEmitFacadeFactory SetarMunicipio(string municipio)
        {
            _municipio = HelperString.LimparEspacos(municipio);

            return this;
        }

        public EnderEmitFacadeFactory SetarUf(string uf)
        {
            // Stored as passed, without LimparEspacos; the facade runs its own chain on it later.
            _uf = uf;

            return this;
        }

        public EnderEmitFacadeFactory SetarCep(string cep)
        {
            _cep = HelperString.LimparEspacos(cep);

            return this;
        }

        public EnderEmitFacadeFactory SetarCodigoBacen(int codigoBacen)
        {
            _codigoBacen = codigoBacen;

            return this;
        }

        public EnderEmitFacadeFactory SetarPais(string pais)
        {
            _pais = HelperString.LimparEspacos(pais);

            return this;
        }

        public EnderEmitFacadeFactory SetarTelefone(string telefone)
        {
            // Unlike the EnderDest builder, any value is kept here, even a single character; the
            // facade later reduces it with ApenasNumeros.
            _telefone = HelperString.LimparEspacos(telefone);

            return this;
        }

        /// <summary>
        /// Reads the fields at call time, so calling it again after further Setar calls builds a
        /// facade with the updated values.
        /// </summary>
        public IEnderEmitFacade Criar() =>
            new EnderEmitFacade(_logradouro, _numero, _complemento, _bairro, _codigoIbgeMunicipio, _municipio, _uf, _cep, _codigoBacen, _pais, _telefone);
    }
}
