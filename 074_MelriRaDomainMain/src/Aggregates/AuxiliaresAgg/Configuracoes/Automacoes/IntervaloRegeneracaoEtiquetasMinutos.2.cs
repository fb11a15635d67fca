using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes
{
    /// <summary>
    /// Representa a configuração IntervaloRegeneracaoEtiquetasMinutos.
    /// </summary>
    public class IntervaloRegeneracaoEtiquetasMinutos : Inteiro
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="IntervaloRegeneracaoEtiquetasMinutos"/>
        /// </summary>
        /// <param name="valor">O valor da configuração IntervaloRegeneracaoEtiquetasMinutos</param>
        public IntervaloRegeneracaoEtiquetasMinutos(int valor)
            : base(valor, "Intervalo entre gerações de arquivos de etiquetas eletrônicas (minutos)")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="IntervaloRegeneracaoEtiquetasMinutos"/>
        /// </summary>
        public IntervaloRegeneracaoEtiquetasMinutos()
            : this(0)
        {

        }
    }
}
