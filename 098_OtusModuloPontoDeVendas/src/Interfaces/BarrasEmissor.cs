/*
 * Emitter data holding one text value; Criar returns an empty instance, and ComInformacao sets the
 * text on the current instance and also returns a new instance carrying it.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
	public class BarrasEmissor : ITextoEmissor, IDadoEmissor
	{
		private BarrasEmissor() { }
		private BarrasEmissor(string informacao) => Informacao = informacao;

		/// <inheritdoc />
		public string Informacao { get; protected set; }

		public static BarrasEmissor Criar() => new BarrasEmissor();

		/// <inheritdoc />
		public BarrasEmissor ComInformacao(string informacao)
		{
			Informacao = informacao;
			return new BarrasEmissor(Informacao);
		}
	}
}
