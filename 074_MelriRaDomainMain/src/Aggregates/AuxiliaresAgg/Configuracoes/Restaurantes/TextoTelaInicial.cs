using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração TextoTelaInicial.
    /// </summary>
    public class TextoTelaInicial : Texto
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="TextoTelaInicial"/>
        /// </summary>
        /// <param name="valor">O valor da configuração TextoTelaInicial</param>
        public TextoTelaInicial(string valor)
            : base(valor, "Texto da tela inicial")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="TextoTelaInicial"/>
        /// </summary>
        public TextoTelaInicial()
            : this(null)
        {

        }
    }
}
