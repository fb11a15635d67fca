/*
 * Holds a person's type, document, contact details, name, Ie and address, filled in fluently.
 * Criar returns an empty instance through the private parameterless constructor. Each Com method
 * writes one property on the receiver, asserts it first for document, name and address, and then
 * returns a fresh copy from Build. The receiver therefore changes as well, and each returned
 * object is a snapshot of the values at that moment.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	public partial class DadosRetirada
	{
		public virtual TipoPessoa TipoPessoa { get; protected set; }
		public virtual string CnpjCpf { get; protected set; }
		public virtual string Email { get; protected set; }
		public virtual string Telefone { get; protected set; }
		public virtual string Nome { get; protected set; }
		public virtual string Ie { get; protected set; }
		public virtual Endereco Endereco { get; protected set; }

        #region Construtores
        /// <summary>
        /// Private here, so outside code starts from Criar and chains the Com methods.
        /// </summary>
        private DadosRetirada()
		{
			PopularPropriedadesParaNulo(this);
		}

		private DadosRetirada(TipoPessoa tipopessoa, string cnpjcpf, string email, string telefone, string nome, string ie, Endereco endereco)
		{
			// Runs before the assignments, so the passed values override whatever this helper
			// sets.
			PopularPropriedadesParaNulo(this);
			TipoPessoa = tipopessoa;
			CnpjCpf = cnpjcpf;
			Email = email;
			Telefone = telefone;
			Nome = nome;
			Ie = ie;
			Endereco = endereco;
		}
		#endregion

		#region Metodos
		/// <summary>
		/// Copies all seven current property values into a new instance through the private full
		/// constructor.
		/// </summary>
		protected virtual DadosRetirada Build()
		{
			return new DadosRetirada(TipoPessoa,
                CnpjCpf,
                Email,
                Telefone,
                Nome,
                Ie,
                Endereco);
        }

        public static DadosRetirada Criar()
		{
		    return new DadosRetirada();
        }

		/// <summary>
		/// For example, Criar().ComTipoPessoa(t).ComNome(n) yields a third object carrying both t
		/// and n.
		/// </summary>
		public virtual DadosRetirada ComTipoPessoa(TipoPessoa tipopessoa)
		{
			TipoPessoa = tipopessoa;
			return Build();
		}
		public virtual DadosRetirada ComCnpjCpf(string cnpjcpf)
		{
			// The assertion receives a minimum length of 1, and the property is assigned only
			// after it passes.
			AssertionConcern.AssertArgumentLength(cnpjcpf, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Documento", GetType().Name));

			CnpjCpf = cnpjcpf;
			return Build();
		}
		public virtual DadosRetirada ComEmail(string email)
		{
			Email = email;
			return Build();
		}
		public virtual DadosRetirada ComTelefone(string telefone)
		{
			Telefone = telefone;
			return Build();
		}
		public virtual DadosRetirada ComNome(string nome)
		{
			AssertionConcern.AssertArgumentLength(nome, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Nome", GetType().Name));

			Nome = nome;
			return Build();
		}
		public virtual DadosRetirada ComIe(string ie)
		{
			Ie = ie;
			return Build();
		}
		public virtual DadosRetirada ComEndereco(Endereco endereco)
		{
			// Rejects a null address before assignment, so Endereco is never set to null through
			// this method.
			AssertionConcern.AssertArgumentNotNull(endereco, string.Format(Messages.exception_Invalido, "Endereco", "Endereço"));
			
			Endereco = endereco;
			return Build();
        }
        #endregion
    }
}
