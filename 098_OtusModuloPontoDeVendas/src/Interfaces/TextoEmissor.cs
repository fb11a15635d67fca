/*
 * Emitter data holding one text value; Criar returns an empty instance, and ComInformacao sets the
 * text on the current instance and also returns a new instance carrying it.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
	public class TextoEmissor : ITextoEmissor, IDadoEmissor
	{
		private TextoEmissor() { }
		private TextoEmissor(string informacao) => Informacao = informacao;

		/// <inheritdoc />
		public string Informacao { get; protected set; }

		public static TextoEmissor Criar() => new TextoEmissor();

		/// <inheritdoc />
		public TextoEmissor ComInformacao(string informacao)
		{
			Informacao = informacao;
			return new TextoEmissor(Informacao);
		}
	}
}
