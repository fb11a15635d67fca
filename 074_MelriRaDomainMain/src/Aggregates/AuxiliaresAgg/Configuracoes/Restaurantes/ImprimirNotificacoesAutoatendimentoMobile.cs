using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração ImprimirNotificacoesAutoatendimentoMobile.
    /// </summary>
    public class ImprimirNotificacoesAutoatendimentoMobile : Boleano
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ImprimirNotificacoesAutoatendimentoMobile"/>
        /// </summary>
        /// <param name="valor">O valor da configuração ImprimirNotificacoesAutoatendimentoMobile</param>
        public ImprimirNotificacoesAutoatendimentoMobile(bool valor)
            : base(valor, "Imprimir notificações")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ImprimirNotificacoesAutoatendimentoMobile"/>
        /// </summary>
        public ImprimirNotificacoesAutoatendimentoMobile()
            : this(false)
        {

        }
    }
}
