using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração TempoMedioAtendimento.
    /// </summary>
    public class TempoMedioAtendimento : Inteiro
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="TempoMedioAtendimento"/>
        /// </summary>
        /// <param name="valor">O valor da configuração TempoMedioAtendimento</param>
        public TempoMedioAtendimento(int valor)
            : base(valor, "Tempo médio de espera (Minutos)")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="TempoMedioAtendimento"/>
        /// </summary>
        public TempoMedioAtendimento()
            : this(0)
        {

        }
    }
}
