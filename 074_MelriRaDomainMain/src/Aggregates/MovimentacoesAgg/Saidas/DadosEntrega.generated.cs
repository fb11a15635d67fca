namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	
	using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
	using System;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MelriRa.Domain.Main.Resources;
	using MelriRa.Infrastructure.Crosscutting.Enum;
	using MelriRa.Infrastructure.Crosscutting.NetFramework.Extensions;
    
	/// <summary>
	/// There are no comments for MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.DadosEntrega, MelriRa.Domain.Main in the schema.
	/// </summary>
	public partial class DadosEntrega
	{
		/// <summary>
		/// Builder-only state: kept on the instance from Criar and read by Build, never exposed as
		/// properties.
		/// </summary>
		private string cnpjCpfIdEstrangeiro_;
		private TipoPessoa tipoPessoa_;
		private EnderecoHistorico endereco_;
	       
		/// <summary>
		/// There are no comments for Email in the schema.
		/// </summary>
		public virtual string Email
		{
		
		get;
		protected set;
		}
	       
		/// <summary>
		/// There are no comments for Telefone in the schema.
		/// </summary>
		public virtual string Telefone
		{
		
		get;
		protected set;
		}
	       
		/// <summary>
		/// There are no comments for Nome in the schema.
		/// </summary>
		public virtual string Nome
		{
		
		get;
		protected set;
		}
	       
		/// <summary>
		/// There are no comments for Ie in the schema.
		/// </summary>
		public virtual string Ie
		{
		
		get;
		protected set;
		}
	       
		/// <summary>
		/// There are no comments for Endereco in the schema.
		/// </summary>
		public virtual EnderecoHistorico Endereco
		{
		
		get;
		protected set;
		}
	       
		/// <summary>
		/// There are no comments for DadosEntrega constructor in the schema.
		/// </summary>
		protected DadosEntrega(string email, string telefone, string nome, string ie)
		{
			// OnCreated runs before the check and before any property is set, so it sees only
			// defaults here.
			OnCreated();

			// Nome must have at least one character, so Build fails when ComNome was never called
			// or got an empty string.
			AssertionConcern.AssertArgumentLength(nome, 1, int.MaxValue, String.Format(Messages.exception_Invalido, "Nome", this.GetType().Name));

			Email = email;
			Telefone = telefone;
			Nome = nome;

			Ie = ie;
		}

		// Padrao da agregação - Construtor 
		/// <summary>
		/// There are no comments for DadosEntrega in the schema.
		/// </summary>
		private DadosEntrega() 
		{
			// This constructor skips the Nome check; it builds the mutable builder instance, not
			// the final object.
			OnCreated();
		}
		
		// Padrao da agregação - Construtor 
		/// <summary>
		/// There are no comments for Criar in the schema.
		/// </summary>
		public static DadosEntrega Criar()
		{
			// Entry point for the builder chain: Criar().ComNome(...).ComTipoPessoa(...).Build().
			return new DadosEntrega();
		}
		
		// Padrao da agregação - ComX
		/// <summary>
		/// There are no comments for ComEmail in the schema.
		/// </summary>
		public virtual DadosEntrega ComEmail(string email)
		{
			Email = email;
			return this;
		}
		
		// Padrao da agregação - ComX
		/// <summary>
		/// There are no comments for ComTelefone in the schema.
		/// </summary>
		public virtual DadosEntrega ComTelefone(string telefone)
		{
			Telefone = telefone;
			return this;
		}
		
		// Padrao da agregação - ComX
		/// <summary>
		/// There are no comments for ComNome in the schema.
		/// </summary>
		public virtual DadosEntrega ComNome(string nome)
		{
			Nome = nome;
			return this;
		}
		
		// Padrao da agregação - ComX
		/// <summary>
		/// There are no comments for ComCnpjCpfIdEstrangeiro in the schema.
		/// </summary>
		public virtual DadosEntrega ComCnpjCpfIdEstrangeiro(string cnpjCpfIdEstrangeiro)
		{
			// Held only in the field; which subtype receives it is decided in Build by the
			// taxpayer type.
			cnpjCpfIdEstrangeiro_ = cnpjCpfIdEstrangeiro;
            return this;
		}
		
		// Padrao da agregação - ComX
		/// <summary>
		/// There are no comments for ComIe in the schema.
		/// </summary>
		public virtual DadosEntrega ComIe(string ie)
		{
			Ie = ie;
			return this;
		}
		
		// Padrao da agregação - ComX
		/// <summary>
		/// There are no comments for ComTipoPessoa in the schema.
		/// </summary>
		public virtual DadosEntrega ComTipoPessoa(TipoPessoa tipoPessoa)
		{
			// Any value other than Juridica or Fisica, including the enum default, leads to the
			// foreign variant.
			tipoPessoa_ = tipoPessoa;
            return this;
		}
		
		// Padrao da agregação - ComX
		/// <summary>
		/// There are no comments for ComEndereco in the schema.
		/// </summary>
		public virtual DadosEntrega ComEndereco(EnderecoHistorico endereco)
		{
			endereco_ = endereco;
            return this;
		}
		
		// Padrao da agregação - Build (Fabrica)
		/// <summary>
		/// There are no comments for Build in the schema.
		/// </summary>
		public virtual DadosEntrega Build()
		{
			// Returns a new instance; the builder itself stays usable, and calling Build again
			// gives a separate object.
			DadosEntrega dadosEntrega = CriarPorTipoPessoa();
			// Set after construction because the subtype constructors take no address; a missing
			// address stays null.
			dadosEntrega.Endereco = endereco_;
            return dadosEntrega;
		}

		private DadosEntrega CriarPorTipoPessoa()
		{
			// Order matters only for readability; each type maps to exactly one subtype and the
			// last branch catches the rest.
			if (tipoPessoa_ == TipoPessoa.Juridica)
			{
				return new DadosEntregaPessoaJuridica(cnpjCpfIdEstrangeiro_, Email, Telefone, Nome, Ie);
			}
			if (tipoPessoa_ == TipoPessoa.Fisica)
			{
				return new DadosEntregaPessoaFisica(cnpjCpfIdEstrangeiro_, Email, Telefone, Nome, Ie);
			}
			return new DadosEntregaPessoaEstrangeira(cnpjCpfIdEstrangeiro_, Email, Telefone, Nome, Ie);
		}

	}
}
