/*
 * Pairs a display label with a decimal amount as one chart data point; after construction only
 * subclasses can change either value.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	public class DescricaoValor
	{
		public DescricaoValor(string descricao, decimal valor)
		{
			Descricao = descricao;
			Valor = valor;
		}

		public string Descricao { get; protected set; }
		public decimal Valor { get; protected set; }
	}
}
