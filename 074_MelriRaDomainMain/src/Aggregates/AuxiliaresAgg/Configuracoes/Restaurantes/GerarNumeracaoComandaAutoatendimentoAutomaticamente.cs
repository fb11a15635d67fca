using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes
{
    /// <summary>
    /// Representa a configuração GerarNumeracaoComandaAutoatendimentoAutomaticamente.
    /// </summary>
    public class GerarNumeracaoComandaAutoatendimentoAutomaticamente : Boleano
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="GerarNumeracaoComandaAutoatendimentoAutomaticamente"/>
        /// </summary>
        /// <param name="valor">O valor da configuração GerarNumeracaoComandaAutoatendimentoAutomaticamente</param>
        public GerarNumeracaoComandaAutoatendimentoAutomaticamente(bool valor)
            : base(valor, "Gerar numeração de comanda automaticamente")
        {

        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="GerarNumeracaoComandaAutoatendimentoAutomaticamente"/>
        /// </summary>
        public GerarNumeracaoComandaAutoatendimentoAutomaticamente()
            : this(false)
        {

        }
    }
}
