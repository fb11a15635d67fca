using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração NomeImagemTelaInicial.
    /// </summary>
    public class NomeImagemTelaInicial : Texto
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="NomeImagemTelaInicial"/>
        /// </summary>
        /// <param name="valor">O valor da configuração NomeImagemTelaInicial</param>
        public NomeImagemTelaInicial(string valor)
            : base(valor, "Imagem da tela inicial")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="NomeImagemTelaInicial"/>
        /// </summary>
        public NomeImagemTelaInicial()
            : this(null)
        {

        }
    }
}
