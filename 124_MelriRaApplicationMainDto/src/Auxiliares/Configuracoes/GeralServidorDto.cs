/*
 * Holds the general server settings: proxy user, password, address and port, plus three
 * point-of-sale images and the time between image transitions. The proxy and timing fields start
 * as null-object subtypes (TextoDtoNull, SenhaDtoNull, InteiroDtoNull) instead of null. The images
 * start as zero-length arrays. Each property is a plain field wrapper, so whatever a caller
 * assigns, null included, is stored as is.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class GeralServidorDto
    {

        /// <summary>
        /// The user and the address both default to TextoDtoNull, so an unconfigured proxy can be
        /// detected by type instead of by a null reference.
        /// </summary>
        private TextoDto _usuarioProxy = new TextoDtoNull();
        public TextoDto UsuarioProxy
        {
            get { return _usuarioProxy; }
            set { _usuarioProxy = value; }
        }

        private SenhaDto _senhaProxy = new SenhaDtoNull();
        public SenhaDto SenhaProxy
        {
            get { return _senhaProxy; }
            set { _senhaProxy = value; }
        }

        private TextoDto _enderecoProxy = new TextoDtoNull();
        public TextoDto EnderecoProxy
        {
            get { return _enderecoProxy; }
            set { _enderecoProxy = value; }
        }

        private InteiroDto _portaProxy = new InteiroDtoNull();
        public InteiroDto PortaProxy
        {
            get { return _portaProxy; }
            set { _portaProxy = value; }
        }

        /// <summary>
        /// This is a zero-length array, not null. The getter returns the stored array itself, so
        /// writing into it changes the DTO's contents.
        /// </summary>
        private byte[] _imagemPontoDeVenda1 = new byte[0];
        public byte[] ImagemPontoDeVenda1
        {
            get { return _imagemPontoDeVenda1; }
            set { _imagemPontoDeVenda1 = value; }
        }

        private byte[] _imagemPontoDeVenda2 = new byte[0];
        public byte[] ImagemPontoDeVenda2
        {
            get { return _imagemPontoDeVenda2; }
            set { _imagemPontoDeVenda2 = value; }
        }

        private byte[] _imagemPontoDeVenda3 = new byte[0];
        public byte[] ImagemPontoDeVenda3
        {
            get { return _imagemPontoDeVenda3; }
            set { _imagemPontoDeVenda3 = value; }
        }

        /// <summary>
        /// Like the proxy port, this defaults to InteiroDtoNull rather than to an InteiroDto
        /// holding a number.
        /// </summary>
        private InteiroDto _tempoParaTransicaoDaImagem = new InteiroDtoNull();
        public InteiroDto TempoParaTransicaoDaImagem
        {
            get { return _tempoParaTransicaoDaImagem; }
            set { _tempoParaTransicaoDaImagem = value; }
        }
    }
}
