/*
 * Emitter data whose text is fixed to a run of spaces, obtainable only through Criar.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
	public class LinhaEmBrancoEcfEmissor : IDadoEmissor
	{
		private LinhaEmBrancoEcfEmissor() { Informacao = "                                       "; }

		/// <inheritdoc />
		public string Informacao { get; protected set; }

		public static LinhaEmBrancoEcfEmissor Criar() => new LinhaEmBrancoEcfEmissor();
	}
}
