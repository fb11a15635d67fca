/*
 * Parameterless event exposing one constant message about filtering abastecimentos.
 */
namespace Otus.Modulo.PontoDeVendas.Events
{
	public class FiltrandoAbastecimentosEvent
	{
		public string Mensagem
		{
			get { return "Filtrando abastecimentos!"; }
		}
	}
}
