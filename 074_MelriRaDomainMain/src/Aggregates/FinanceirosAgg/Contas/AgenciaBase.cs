/*
 * Holds the identification data of a bank account (agency number and check digit, account number
 * and digit, bank code, bank CNPJ and bank address) as a generic abstract base over Conta. Every
 * property is virtual with a protected setter, so only derived classes can assign these values,
 * and they are stored exactly as given, with no validation or formatting.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
	public abstract class AgenciaBase<T> : Conta where T : Banco
    {
        #region Propriedades

        private string _numeroAgencia;
        /// <summary>
        /// Kept as a string rather than a number, so leading zeros and any non-numeric characters
        /// survive as assigned.
        /// </summary>
        public virtual string NumeroAgencia
        {
            get => _numeroAgencia;
            protected set => _numeroAgencia = value;
        }

        private string _digitoAgencia;
        public virtual string DigitoAgencia
        {
            get => _digitoAgencia;
            protected set => _digitoAgencia = value;
        }

        private string _numeroConta;
        public virtual string NumeroConta
        {
            get => _numeroConta;
            protected set => _numeroConta = value;
        }

        private string _digitoConta;
        public virtual string DigitoConta
        {
            get => _digitoConta;
            protected set => _digitoConta = value;
        }

        private int _codigoBanco;
        public virtual int CodigoBanco
        {
            get => _codigoBanco;
            protected set => _codigoBanco = value;
        }

        private string _cnpjBanco;
        public virtual string CnpjBanco
        {
            get => _cnpjBanco;
            protected set => _cnpjBanco = value;
        }

        private Endereco _enderecoBanco;
        public virtual Endereco EnderecoBanco
        {
            get => _enderecoBanco;
            protected set => _enderecoBanco = value;
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Assigns nothing, so the string and address properties start null and CodigoBanco starts
        /// at 0 until a derived class sets them.
        /// </summary>
        public AgenciaBase()
        {
        }

        #endregion
	}
}
