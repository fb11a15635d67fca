/*
 * Builds one T when constructed and returns that same instance from Versao.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes
{
	public class EfdContribuicaoFactory<T> where T : new()
	{
		private readonly T _versao;

		public EfdContribuicaoFactory()
		{
			_versao = new T();
		}

		public T Versao => _versao;
	}
}
