/*
 * Fluent builder that gathers recipient data and chooses which facade to create: DestNfeFacade
 * when an ISUF value was set, otherwise DestBaseFacade. Setters return this for chaining. Most
 * string setters apply LimparEspacos at once, while CPF, CNPJ and ISUF are stored as received and
 * normalised later by the facades.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DestFacadeFactory
    {
        private IEnderDestFacade _enderDestBaseFacade;
        private string _nome;
        private string _idEstrangeiro;
        private string _cpf;
        private string _cnpj;
        private string _ie;
        private int _indicadorIeDestinatario;
        private string _im;
        private string _email;
        /// <summary>
        /// Used only to choose the facade type in Criar and, for DestNfeFacade, as its suframa
        /// argument.
        /// </summary>
        private string _iSUf;

        public DestFacadeFactory SetarEnderDestBaseFacade(IEnderDestFacade enderDestBaseFacade)
        {
            _enderDestBaseFacade = enderDestBaseFacade;
            return this;
        }

        public DestFacadeFactory SetarNome(string nome)
        {
            _nome = nome.LimparEspacos();
            return this;
        }

        public DestFacadeFactory SetarIdEstrangeiro(string idEstrangeiro)
        {
            _idEstrangeiro = idEstrangeiro.LimparEspacos();
            return this;
        }

        public DestFacadeFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        public DestFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public DestFacadeFactory SetarIe(string ie)
        {
            _ie = ie.LimparEspacos();
            return this;
        }

        public DestFacadeFactory SetarIndicadorIeDestinatario(int indicadorIeDestinatario)
        {
            _indicadorIeDestinatario = indicadorIeDestinatario;
            return this;
        }

        public DestFacadeFactory SetarIm(string Im)
        {
            _im = Im.LimparEspacos();
            return this;
        }

        public DestFacadeFactory SetarEmail(string email)
        {
            _email = email.LimparEspacos();
            return this;
        }

        public DestFacadeFactory SetarIsUf(string isUf)
        {
            _iSUf = isUf;
            return this;
        }

        public IDestBaseFacade Criar()
        {
            // A null or empty ISUF selects the base facade, so no ISUF value is written. For
            // example, SetarIsUf("") behaves as if the setter had never been called.
            if (!string.IsNullOrEmpty(_iSUf))
            {
                // Here _iSUf sits between the IE indicator and _im, unlike in the base
                // constructor's argument list.
                return new DestNfeFacade(_enderDestBaseFacade, _nome, _idEstrangeiro, _cpf, _cnpj, _ie, _indicadorIeDestinatario, _iSUf, _im, _email);
            }

            return new DestBaseFacade(_enderDestBaseFacade, _nome, _idEstrangeiro, _cpf, _cnpj, _ie, _indicadorIeDestinatario, _im, _email);
        }
    }
}
