/*
 * Carries a bank account record as a plain data holder: branch and account numbers with their
 * check digits kept as strings, plus linked bank, address, person, PlanoConta and CentroCusto
 * objects. Every field starts as an empty string or a null-object instance, so a freshly built
 * object can be read without null checks. No property validates or transforms what is assigned.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    /// <summary>
    /// KnownType lets a DataContract serializer accept an AgenciaDtoNull instance wherever an
    /// AgenciaDto is declared.
    /// </summary>
    [KnownType(typeof(AgenciaDtoNull))]
    public class AgenciaDto
    {
        /// <summary>
        /// Numbers and digits are strings, so a value such as "0012" keeps its leading zeros.
        /// </summary>
        private string numeroAgencia = string.Empty;
        private string digitoAgencia = string.Empty;
        private string numeroConta = string.Empty;
        private string digitoConta = string.Empty;
        /// <summary>
        /// These are null-object defaults; a setter can still store null, which then replaces the
        /// default.
        /// </summary>
        private BoletoDto boleto = new BoletoDtoNull();
        private BancoDto banco = new BancoDtoNull();
        private EnderecoDto enderecoBanco = new EnderecoDtoNull();
        private string cnpjbanco = string.Empty;
        private PessoaDto bancoPessoa = new PessoaDtoNull();
        private PlanoContaDto planoConta = new PlanoContaDtoNull();
        private CentroCustoDto centroCusto = new CentroCustoDtoNull();

        /// <summary>
        /// Properties are virtual so a subclass can override them; each one reads and writes its
        /// field directly.
        /// </summary>
        public virtual string NumeroAgencia
        {
            get => numeroAgencia;
            set => numeroAgencia = value;
        }
        public virtual string DigitoAgencia
        {
            get => digitoAgencia;
            set => digitoAgencia = value;
        }
        public virtual string NumeroConta
        {
            get => numeroConta;
            set => numeroConta = value;
        }
        public virtual string DigitoConta
        {
            get => digitoConta;
            set => digitoConta = value;
        }
        public virtual BoletoDto Boleto
        {
            get => boleto;
            set => boleto = value;
        }
        public virtual BancoDto Banco
        {
            get => banco;
            set => banco = value;
        }
        public virtual EnderecoDto EnderecoBanco
        {
            get => enderecoBanco;
            set => enderecoBanco = value;
        }
        public virtual string CnpjBanco
        {
            get => cnpjbanco;
            set => cnpjbanco = value;
        }
        public virtual PessoaDto BancoPessoa
        {
            get => bancoPessoa;
            set => bancoPessoa = value;
        }
        public virtual PlanoContaDto PlanoConta
        {
            get => planoConta;
            set => planoConta = value;
        }
        public virtual CentroCustoDto CentroCusto
        {
            get => centroCusto;
            set => centroCusto = value;
        }
    }
}
