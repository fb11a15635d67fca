using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes
{
    /// <summary>
    /// Representa a configuração IntervaloRegeneracaoTerminalConsultaMinutos.
    /// </summary>
    public class IntervaloRegeneracaoTerminalConsultaMinutos : Inteiro
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="IntervaloRegeneracaoTerminalConsultaMinutos"/>
        /// </summary>
        /// <param name="valor">O valor da configuração IntervaloRegeneracaoTerminalConsultaMinutos</param>
        public IntervaloRegeneracaoTerminalConsultaMinutos(int valor)
            : base(valor, "Intervalo entre gerações de arquivos de terminal de consulta (minutos)")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="IntervaloRegeneracaoTerminalConsultaMinutos"/>
        /// </summary>
        public IntervaloRegeneracaoTerminalConsultaMinutos()
            : this(0)
        {

        }
    }
}
