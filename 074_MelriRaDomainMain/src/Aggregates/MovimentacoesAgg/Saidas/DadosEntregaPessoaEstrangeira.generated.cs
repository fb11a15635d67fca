namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MelriRa.Domain.Main.Resources;
    
	/// <summary>
	/// There are no comments for MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.DadosEntregaPessoaEstrangeira, MelriRa.Domain.Main in the schema.
	/// </summary>
	public partial class DadosEntregaPessoaEstrangeira : DadosEntrega
	{	       
		/// <summary>
		/// Validar campo Id ao ser declarado como obrigatorio na DadosEntregaPessoaEstrangeira
		/// </summary>
		public virtual string IdEstrangeiro
		{
		
		// Receives the value given through ComCnpjCpfIdEstrangeiro when Build picks the foreign
		// variant.
		get;
		protected set;
		}
	}
}
