namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MelriRa.Domain.Main.Resources;
    
	/// <summary>
	/// There are no comments for MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.DadosEntregaPessoaFisica, MelriRa.Domain.Main in the schema.
	/// </summary>
	public partial class DadosEntregaPessoaFisica : DadosEntrega
	{	       
		/// <summary>
		/// Validar campo Cpf ao ser declarado como obrigatorio na DadosEntregaPessoaFisica
		/// </summary>
		public virtual string Cpf
		{
		
		// Receives the value given through ComCnpjCpfIdEstrangeiro when Build picks
		// TipoPessoa.Fisica.
		get;
		protected set;
		}

	}
}
