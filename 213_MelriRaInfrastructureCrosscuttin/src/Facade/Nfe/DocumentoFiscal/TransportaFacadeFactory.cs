/*
 * Chained builder for carrier data: the setters store values, applying LimparEspacos at set time
 * to IE, address, municipality and name, and Criar forwards all seven strings to a new
 * TransportaFacade, whose constructor does the remaining cleanup.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TransportaFacadeFactory
    {
        private string _cnpj;
        private string _cpf;
        private string _ie;
        private string _uf;
        private string _endereco;
        private string _municipio;
        private string _nome;

        /// <summary>
        /// CNPJ, CPF and UF are stored as given; TransportaFacade's constructor cleans them.
        /// </summary>
        public TransportaFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public TransportaFacadeFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        /// <summary>
        /// LimparEspacos runs here and again in TransportaFacade's constructor, so the value is
        /// cleaned twice before it is stored.
        /// </summary>
        public TransportaFacadeFactory SetarIe(string ie)
        {
            _ie = ie.LimparEspacos();
            return this;
        }

        public TransportaFacadeFactory SetarUf(string uf)
        {
            _uf = uf;
            return this;
        }

        public TransportaFacadeFactory SetarEndereco(string endereco)
        {
            _endereco = endereco.LimparEspacos();
            return this;
        }

        public TransportaFacadeFactory SetarMunicipio(string municipio)
        {
            _municipio = municipio.LimparEspacos();
            return this;
        }

        public TransportaFacadeFactory SetarNome(string nome)
        {
            _nome = nome.LimparEspacos();
            return this;
        }

        /// <summary>
        /// Fields never set are passed as null.
        /// </summary>
        public ITransportaFacade Criar()
        {
            return new TransportaFacade(_cnpj, _cpf, _ie, _uf, _endereco, _municipio, _nome);
        }
    }
}
