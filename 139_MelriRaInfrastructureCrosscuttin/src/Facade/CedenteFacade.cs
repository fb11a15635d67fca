/*
 * Assembles the payee (cedente) of a slip with chained setters and wraps it in a facade that hands
 * it out by type. The factory fills one Cedente directly. Only at Criar does it take the bank
 * account and address out of their facades, then return a CedenteFacade that BoletoFacadeFactory
 * later opens with Obter<Cedente>.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Enums;
using MelriRa.Infrastructure.Crosscutting.Facade.Boleto;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    public class CedenteFacade : IBoletoCoreFacade
    {
        /// <summary>
        /// The same object the factory filled; the facade holds it and does not copy it.
        /// </summary>
        private readonly Boleto.Cedente _cedente;

        public CedenteFacade(Boleto.Cedente cedente)
        {
            _cedente = cedente;
        }

        /// <summary>
        /// Returns null when T is neither the Cedente type nor a type it derives from or
        /// implements.
        /// </summary>
        public T Obter<T>() where T : class => _cedente as T;
    }

    public class CedenteFacadeFactory
    {
        /// <summary>
        /// Filled in place by every setter; calling Criar twice wraps the same instance.
        /// </summary>
        private readonly Boleto.Cedente _cedente = new Boleto.Cedente();
        private IBoletoCoreFacade _conta;
        private IBoletoCoreFacade _endereco;

        public CedenteFacadeFactory SetarNome(string nome) { _cedente.Nome = nome; return this; }
        public CedenteFacadeFactory SetarCarteira(string carteira) { _cedente.Carteira = carteira; return this; }
        public CedenteFacadeFactory SetarCnpj(string cnpj) { _cedente.CpfCnpj = cnpj; return this; }
        public CedenteFacadeFactory SetarCodigo(string codigo) { _cedente.Codigo = codigo; return this; }
        public CedenteFacadeFactory SetarConvenio(string convenio) { _cedente.Convenio = convenio; return this; }
        public CedenteFacadeFactory SetarContrato(string contrato) { _cedente.Contrato = contrato; return this; }
        public CedenteFacadeFactory SetarDigito(int digito) { _cedente.DigitoCedente = digito; return this; }
        public CedenteFacadeFactory SetarVariacaoCarteira(string variacao) { _cedente.VariacaoCarteira = variacao; return this; }
        public CedenteFacadeFactory SetarBeneficiario(string beneficiario) { _cedente.Beneficiario = beneficiario; return this; }
        /// <summary>
        /// Held as facades and opened only at Criar, so both may be set in any order before it.
        /// </summary>
        public CedenteFacadeFactory SetarContaBancariaFacade(IBoletoCoreFacade conta) { _conta = conta; return this; }
        public CedenteFacadeFactory SetarEnderecoFacade(IBoletoCoreFacade endereco) { _endereco = endereco; return this; }

        public CedenteFacadeFactory SetarFinalidadeArquivoRemessaRetorno(int finalidade)
        {
            // The int is cast without a range check, so any value is accepted, including ones the
            // enum does not define.
            _cedente.FinalidadeArquivoRemessaRetorno = (FinalidadeArquivoRemessaRetorno)finalidade;
            return this;
        }

        public CedenteFacadeFactory SetarTipoSolucao(int? solucao)
        {
            // Null stays null; any other int is cast without a range check.
            _cedente.TipoSolucao = (TipoSolucao?)solucao;
            return this;
        }

        public CedenteFacade Criar()
        {
            // An account or address facade that was never set leaves the field null; a facade over
            // another type also gives null.
            _cedente.ContaBancaria = _conta?.Obter<Boleto.ContaBancaria>();
            _cedente.Endereco = _endereco?.Obter<Boleto.Endereco>();
            return new CedenteFacade(_cedente);
        }
    }
}
