/*
 * Groups the restaurant self-service settings into one GrupoConfiguracao, with one typed setting
 * object per option. These cover the start screen image and texts, scale finalization and tare
 * handling, printing of comandas and notifications, product lists, average service time, and
 * comanda numbering. Each option is a separate class, such as the ComboBox and
 * SelecaoSequenciaMovimentacao types below, so callers reach a setting through its property rather
 * than by a key.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes {
    public class AutoatendimentoRestaurante : GrupoConfiguracao {
        #region Properties
        /// <summary>
        /// Every property is virtual with a protected setter, so outside code can read these
        /// settings but only this class or a subclass can replace them.
        /// </summary>
        public virtual NomeImagemTelaInicial NomeImagemTelaInicial { get; protected set; }

        public virtual ImagemTelaInicial ImagemTelaInicial { get; protected set; }

        public virtual TextoTelaInicial TextoTelaInicial { get; protected set; }

        public virtual TextoTelaInicialAutoatendimento TextoTelaInicialAutoatendimento { get; protected set; }

        public virtual TipoFinalizacaoAutoatendimentoBalanca TipoFinalizacaoAutoatendimentoBalanca { get; protected set; }

        public virtual ListaProdutosImpressaoComanda ListaProdutosImpressaoComanda { get; protected set; }

        public virtual ListaProdutos ListaProdutos { get; protected set; }

        public virtual TempoMedioAtendimento TempoMedioAtendimento { get; protected set; }

        public virtual ImprimirNotificacoesAutoatendimentoMobile ImprimirNotificacoesAutoatendimentoMobile { get; protected set; }

        public virtual NaoDescontarTaraProduto NaoDescontarTaraProduto { get; protected set; }

        public virtual NaoImprimirCasoPesoMenorTara NaoImprimirCasoPesoMenorTara { get; protected set; }

        public virtual ImprimirComprovanteComanda ImprimirComprovanteComanda { get; protected set; }

        public virtual GerarNumeracaoComandaAutoatendimentoAutomaticamente GerarNumeracaoComandaAutoatendimentoAutomaticamente { get; protected set; }

        /// <summary>
        /// Holds the numbering sequence for self-service comandas, typed as
        /// SequenciaComandaAutoatendimento.
        /// </summary>
        public virtual SequenciaComandaAutoatendimento SequenciaComandaAutoatendimento { get; protected set; }

        public virtual SolicitarQuantidadeItemUnidade SolicitarQuantidadeItemUnidade { get; protected set; }

        public virtual InterfaceAmpliadaAutoatendimento InterfaceAmpliadaAutoatendimento { get; protected set; }
        #endregion

        /// <summary>
        /// Sets Self to this instance and assigns none of the settings.
        /// </summary>
        public AutoatendimentoRestaurante() {
            this.Self = this;
        }
    }
}
