using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// Classe contendo as informações das situações tributárias de Substituição Tributária com valores digitados porém com a desoneração do ICMS
    /// </summary>
    public class PercentualSubstituicaoTributariaDesoneradoDigitado : PercentualSubstituicaoTributariaDigitado, IPercentualDesonerado
    {
        /// <summary>
        /// Motivo de Desoneração do ICMS
        /// </summary>
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }

        /// <summary>
        /// Valor do ICMS Desonerado, que foi digitado pelo usuário
        /// </summary>
        public virtual decimal ValorICMSDesonerado { get; protected set; }

        /// <summary>
        /// Indicador de desoneração de ICMS
        /// </summary>
        public virtual int IndicadorDesoneracao { get; protected set; }
        
        /// <summary>
        /// Tipo Base de Cálculo Desonerado (Trib. Municipal.)
        /// </summary>
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }
    }
}
