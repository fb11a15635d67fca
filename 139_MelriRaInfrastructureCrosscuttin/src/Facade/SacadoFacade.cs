/*
 * Wraps a Sacado built from a CPF/CNPJ, a name, an address taken from an IEnderecoFacade and a
 * no-protest flag, and hands it out through the generic Obter. SacadoFacadeFactory gathers these
 * values with chained setters and passes them to the constructor in Criar.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Boleto;
using MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Sacado;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    public class SacadoFacade : ISacadoFacade, IBoletoCoreFacade
    {
        private readonly Sacado _sacado;

        public SacadoFacade(string cpfCnpj, string nome, IEnderecoFacade enderecoFacade, bool naoProtestar)
        {
            // The address facade is cast to IBoletoCoreFacade and read at once, so a null facade,
            // or one not implementing that interface, makes construction throw.
            _sacado = new Sacado(cpfCnpj, nome, ((IBoletoCoreFacade)enderecoFacade).Obter<Boleto.Endereco>(), naoProtestar);
        }

        public TSacado Obter<TSacado>() where TSacado : class
        {
            // Uses "as", so asking for a type the Sacado isn't gives null rather than an
            // exception.
            return _sacado as TSacado;
        }
    }

    public class SacadoFacadeFactory
    {
        private string _cpfCnpj;
        private IEnderecoFacade _enderecoFacade;
        private string _nome;
        private bool _naoProtestar;

        public SacadoFacadeFactory SetarCpfCnpj(string cpfCnpj)
        {
            _cpfCnpj = cpfCnpj;
            return this;
        }

        public SacadoFacadeFactory SetarNome(string nome)
        {
            _nome = nome;
            return this;
        }

        public SacadoFacadeFactory SetarEnderecoFacade(IEnderecoFacade enderecoFacade)
        {
            _enderecoFacade = enderecoFacade;
            return this;
        }

        public SacadoFacadeFactory SetarNaoProtestar(bool naoProtestar)
        {
            _naoProtestar = naoProtestar;
            return this;
        }

        public SacadoFacade Criar()
        {
            // Values never set arrive as null or false, and each call builds a new facade from the
            // current values.
            return new SacadoFacade(_cpfCnpj, _nome, _enderecoFacade, _naoProtestar);
        }
    }
}
