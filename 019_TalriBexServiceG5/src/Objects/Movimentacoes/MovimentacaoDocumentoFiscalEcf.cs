/*
 * Stores ECF counters for a fiscal document: Coo, Ccf, a linked-document Coo and Gnf, and a user
 * number, all plain ints that default to 0.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoDocumentoFiscalEcf
	{
		public int Id { get; set; }
		public int Coo { get; set; }
		public int Ccf { get; set; }
		public int CooDocumentoVinculado { get; set; }
		public int NumeroUsuario { get; set; }
		public int GnfDocumentoVinculado { get; set; }
	}
}
