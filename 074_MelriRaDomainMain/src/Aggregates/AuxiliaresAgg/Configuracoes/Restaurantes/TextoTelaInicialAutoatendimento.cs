using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração TextoTelaInicialAutoatendimento.
    /// </summary>
    public class TextoTelaInicialAutoatendimento : Texto
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="TextoTelaInicialAutoatendimento"/>
        /// </summary>
        /// <param name="valor">O valor da configuração TextoTelaInicialAutoatendimento</param>
        public TextoTelaInicialAutoatendimento(string valor)
            : base(valor, "Texto da tela inicial")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="TextoTelaInicialAutoatendimento"/>
        /// </summary>
        public TextoTelaInicialAutoatendimento()
            : this(null)
        {

        }
    }
}
