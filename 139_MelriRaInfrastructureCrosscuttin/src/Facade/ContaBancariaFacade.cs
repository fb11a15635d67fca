/*
 * Wraps a bank account (branch, account, their check digits and the operation) so it can be passed
 * to the payee builder as an IBoletoCoreFacade. The factory fills one account in place, and the
 * facade hands it back by type.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Boleto;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    public class ContaBancariaFacade : IBoletoCoreFacade
    {
        private readonly Boleto.ContaBancaria _conta;

        public ContaBancariaFacade(Boleto.ContaBancaria conta)
        {
            _conta = conta;
        }

        /// <summary>
        /// Returns null when T does not match the account's type, which leaves ContaBancaria null
        /// in CedenteFacadeFactory.Criar.
        /// </summary>
        public T Obter<T>() where T : class => _conta as T;
    }

    public class ContaBancariaFacadeFactory
    {
        /// <summary>
        /// Values are stored as given, with no check.
        /// </summary>
        private readonly Boleto.ContaBancaria _conta = new Boleto.ContaBancaria();

        public ContaBancariaFacadeFactory SetarAgencia(string agencia) { _conta.Agencia = agencia; return this; }
        public ContaBancariaFacadeFactory SetarDigitoAgencia(string digito) { _conta.DigitoAgencia = digito; return this; }
        public ContaBancariaFacadeFactory SetarConta(string conta) { _conta.Conta = conta; return this; }
        public ContaBancariaFacadeFactory SetarDigitoConta(string digito) { _conta.DigitoConta = digito; return this; }
        public ContaBancariaFacadeFactory SetarOperacaoConta(string operacao) { _conta.OperacaoConta = operacao; return this; }

        /// <summary>
        /// Each call wraps the same account instance.
        /// </summary>
        public ContaBancariaFacade Criar() => new ContaBancariaFacade(_conta);
    }
}
