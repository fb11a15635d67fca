/*
 * Holds the options for generating a rural producer's digital cash book file: the period, an
 * accountant reference, situation indicators, a special-situation date and the calculation method.
 * The Null subclass returns fixed values for all of them.
 */
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(GeradorArquivoLivroCaixaDigitalProdutorRuralDtoNull))]
    public class GeradorArquivoLivroCaixaDigitalProdutorRuralDto
    {
        /// <summary>
        /// DateTime.Now is read when the object is constructed, so both period dates start at the
        /// local creation time; the Null subclass returns MinValue for both instead.
        /// </summary>
        public virtual DateTime DataInicial { get; set; } = DateTime.Now;
        public virtual DateTime DataFinal { get; set; } = DateTime.Now;
        public virtual string ContabilistaReferencia { get; set; } = string.Empty;
        /// <summary>
        /// This and the next indicator have no initializer, so they start at their enum zero
        /// values; the Null subclass returns RegularInicioPrimeiroDiaAno and Normal.
        /// </summary>
        public virtual IndicadorSituacaoInicioPeriodo IndicadorSituacaoInicioPeriodo { get; set; }
        public virtual IndicadorSituacaoEspecialOutrosEventos IndicadorSituacaoEspecialOutrosEventos { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue, which is the same value the Null subclass returns.
        /// </summary>
        public virtual DateTime DataSituacaoEspecial { get; set; } = DateTime.MinValue;
        /// <summary>
        /// LivroCaixa is the default here and also the value the Null subclass returns.
        /// </summary>
        public virtual FormaApuracao FormaApuracao { get; set; } = FormaApuracao.LivroCaixa;
    }

    public class GeradorArquivoLivroCaixaDigitalProdutorRuralDtoNull : GeradorArquivoLivroCaixaDigitalProdutorRuralDto
    {
        public override DateTime DataInicial { get => DateTime.MinValue; }
        public override DateTime DataFinal { get => DateTime.MinValue; }
        public override string ContabilistaReferencia { get => string.Empty; }
        public override IndicadorSituacaoInicioPeriodo IndicadorSituacaoInicioPeriodo { get => IndicadorSituacaoInicioPeriodo.RegularInicioPrimeiroDiaAno; }
        public override IndicadorSituacaoEspecialOutrosEventos IndicadorSituacaoEspecialOutrosEventos { get => IndicadorSituacaoEspecialOutrosEventos.Normal; }
        public override DateTime DataSituacaoEspecial { get => DateTime.MinValue; }
        public override FormaApuracao FormaApuracao { get => FormaApuracao.LivroCaixa; }
    }
}
