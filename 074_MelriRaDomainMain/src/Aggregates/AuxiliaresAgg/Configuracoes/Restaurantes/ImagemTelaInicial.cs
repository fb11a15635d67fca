using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração ImagemTelaInicial.
    /// </summary>
    public class ImagemTelaInicial : Byte
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ImagemTelaInicial"/>
        /// </summary>
        /// <param name="valor">O valor da configuração ImagemTelaInicial</param>
        public ImagemTelaInicial(byte[] valor)
            : base(valor, "Imagem da tela inicial")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ImagemTelaInicial"/>
        /// </summary>
        public ImagemTelaInicial()
            : this(null)
        {

        }
    }
}
