using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    /// <summary>
    /// Grupo de configuração da empresa.
    /// </summary>
    public class RotinaAutomatizada: GrupoConfiguracaoServidor
    {
        /// <summary>
        /// Construtor.
        /// </summary>
        public RotinaAutomatizada()
        {
            // The adjustment routine starts enabled. Unlike the times below, this setter is
            // public, so callers may switch it off directly.
            ExecutarAjustarQuantidadeReservada = true;
        }

        /// <summary>
        /// Propriedade que indica se o serviço de ajustar o estoque está habilitada.
        /// </summary>
        public virtual Boolean ExecutarAjustarQuantidadeReservada
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade que indica o horario que o serviço de ajustar o estoque será executado.
        /// </summary>
        public virtual DateTime HorarioAjustarQuantidadeReservada
        {
            // Nothing here sets the three times, so a new instance holds DateTime.MinValue in
            // each. Only the time of day appears meant to matter.
            get;
            protected set;
        }
        /// <summary>
        /// Propriedade que indica o segundo horario que o serviço de ajustar o estoque será executado.
        /// </summary>
        public virtual DateTime SegundoHorarioAjustarQuantidadeReservada
        {
            get;
            protected set;
        }
        /// <summary>
        /// Propriedade que indica o terceiro horario que o serviço de ajustar o estoque será executado.
        /// </summary>
        public virtual DateTime TerceiroHorarioAjustarQuantidadeReservada
        {
            get;
            protected set;
        }
    }
}
