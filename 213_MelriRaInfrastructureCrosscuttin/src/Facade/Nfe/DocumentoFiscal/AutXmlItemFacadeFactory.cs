/*
 * Fluent builder that stores a CNPJ and a CPF exactly as given and passes them to AutXmlItemFacade
 * on Criar, where the cleaning is done. Either value may stay unset and then reaches the
 * constructor as null.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AutXmlItemFacadeFactory
    {
        private string _cnpj;
        private string _cpf;

        public AutXmlItemFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public AutXmlItemFacadeFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        public IAutXmlItemFacade Criar()
        {
            return new AutXmlItemFacade(_cnpj, _cpf);
        }
    }
}
