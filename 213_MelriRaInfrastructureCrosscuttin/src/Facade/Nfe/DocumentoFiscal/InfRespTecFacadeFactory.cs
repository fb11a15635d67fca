/*
 * Chained builder that stores the technical-responsible inputs and passes them to
 * InfRespTecBaseFacade on Criar.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class InfRespTecFacadeFactory
    {
        /// <summary>
        /// The CNPJ is stored as received, while the contact, email, phone and hash setters already
        /// clean spaces. InfRespTecBaseFacade cleans them again and applies the length limits.
        /// </summary>
        private string _cnpj;
        private string _contato;
        private string _email;
        private string _telefone;
        /// <summary>
        /// Stays 0 unless set, and InfRespTecBaseFacade turns that into a null idCSRT.
        /// </summary>
        private int _idCsrt;
        private string _hashCsrt;

        public InfRespTecFacadeFactory SetarCNPJ(string cNPJ)
        {
            _cnpj = cNPJ;

            return this;
        }

        public InfRespTecFacadeFactory SetarContato(string contato)
        {
            _contato = HelperString.LimparEspacos(contato);

            return this;
        }

        public InfRespTecFacadeFactory SetarEmail(string email)
        {
            _email = HelperString.LimparEspacos(email);

            return this;
        }

        public InfRespTecFacadeFactory SetarTelefone(string telefone)
        {
            _telefone = HelperString.LimparEspacos(telefone);

            return this;
        }

        public InfRespTecFacadeFactory SetarIdCsrt(int idCsrt)
        {
            _idCsrt = idCsrt;

            return this;
        }

        public InfRespTecFacadeFactory SetarHashCsrt(string hashCsrt)
        {
            _hashCsrt = HelperString.LimparEspacos(hashCsrt);

            return this;
        }

        public IInfRespTecFacade Criar()
        {
            return new InfRespTecBaseFacade(_cnpj, _contato, _email, _telefone, _idCsrt, _hashCsrt);
        }
    }
}
