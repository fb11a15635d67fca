using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração InterfaceAmpliadaAutoatendimento.
    /// </summary>
    public class InterfaceAmpliadaAutoatendimento : Boleano
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="InterfaceAmpliadaAutoatendimento"/>
        /// </summary>
        /// <param name="valor">O valor da configuração InterfaceAmpliadaAutoatendimento</param>
        public InterfaceAmpliadaAutoatendimento(bool valor)
            : base(valor, "Ampliar botões e ícones da tela do autoatendimento")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="InterfaceAmpliadaAutoatendimento"/>
        /// </summary>
        public InterfaceAmpliadaAutoatendimento()
            : this(false)
        {

        }
    }
}
