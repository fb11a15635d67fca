/*
 * Holds export place data for a fiscal document: the exit state and descriptions of the export and
 * dispatch places.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoExportacao
	{
		public int Id { get; set; }
		public string UfSaidaPais { get; set; }
		public string DescricaoLocalExportacao { get; set; }
		public string DescricaoLocalDespacho { get; set; }
	}
}
