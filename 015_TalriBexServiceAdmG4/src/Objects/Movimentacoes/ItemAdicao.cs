/*
 * One addition of an import declaration: its number, item sequence, manufacturer code and discount
 * value, fixed at construction.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
	public class ItemAdicao
	{
		public ItemAdicao(
			int numero, 
			int sequencia, 
			string codigoFabricante, 
			decimal valorDesconto)
		{
			Numero = numero;
			Sequencia = sequencia;
			CodigoFabricante = codigoFabricante;
			ValorDesconto = valorDesconto;
		}

		public int Numero { get; private set; }
		public int Sequencia { get; private set; }
		public string CodigoFabricante { get; private set; }
		public decimal ValorDesconto { get; private set; }
	}
}
