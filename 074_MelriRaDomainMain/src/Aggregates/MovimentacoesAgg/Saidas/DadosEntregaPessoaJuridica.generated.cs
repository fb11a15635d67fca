namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MelriRa.Domain.Main.Resources;
    
	/// <summary>
	/// There are no comments for MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.DadosEntregaPessoaJuridica, MelriRa.Domain.Main in the schema.
	/// </summary>
	public partial class DadosEntregaPessoaJuridica : DadosEntrega
	{	       
		/// <summary>
		/// Validar campo Cnpj ao ser declarado como obrigatorio na DadosEntregaPessoaJuridica
		/// </summary>
		public virtual string Cnpj
		{
		
		// Receives the value given through ComCnpjCpfIdEstrangeiro when Build picks
		// TipoPessoa.Juridica.
		get;
		protected set;
		}	
		
		
	}
}
