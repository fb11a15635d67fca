/*
 * Holds the settings that decide which cost parts count when comparing quotation offers (freight,
 * other costs, payment term with a monthly rate) plus a tie tolerance and an ordered list of
 * tie-break criteria. Values are fixed by the constructor and can afterwards change only from
 * derived types. MenorPreco builds a preset that compares price alone.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Services.CotacoesSer
{
    /// <summary>
    /// Configuração de apuração de cotação que define o comportamento 
    /// de cálculo de custos e seleção de vencedores.
    /// </summary>
    public class ConfiguracaoApuracaoCotacao
    {
        /// <summary>
        /// Stays null after the parameterless constructor, which is why CriteriosDesempate
        /// initialises it lazily.
        /// </summary>
        private IList<CriterioDesempateCotacao> _criteriosDesempate;

        public virtual bool ConsiderarFrete { get; protected set; }
        public virtual bool ConsiderarOutrosCustos { get; protected set; }
        public virtual bool ConsiderarPrazoPagamento { get; protected set; }
        public virtual decimal TaxaJurosMensal { get; protected set; }
        public virtual decimal PercentualToleranciaEmpate { get; protected set; }
        /// <summary>
        /// Lazy initialisation means this never returns null, even on an instance built without
        /// arguments.
        /// </summary>
        public virtual IEnumerable<CriterioDesempateCotacao> CriteriosDesempate => 
            _criteriosDesempate ?? (_criteriosDesempate = new List<CriterioDesempateCotacao>());
        
        /// <summary>
        /// Indica se há critérios de desempate configurados.
        /// </summary>
        public virtual bool PossuiDesempate => CriteriosDesempate.Any();

        /// <summary>
        /// By default freight and other costs are included, while the payment term is excluded.
        /// </summary>
        public ConfiguracaoApuracaoCotacao(
            bool considerarFrete = true,
            bool considerarOutrosCustos = true,
            bool considerarPrazoPagamento = false,
            decimal taxaJurosMensal = 0.00m,
            decimal percentualToleranciaEmpate = 0.00m,
            IEnumerable<CriterioDesempateCotacao> criteriosDesempate = null)
        {
            this.ConsiderarFrete = considerarFrete;
            this.ConsiderarOutrosCustos = considerarOutrosCustos;
            this.ConsiderarPrazoPagamento = considerarPrazoPagamento;
            this.TaxaJurosMensal = taxaJurosMensal;
            this.PercentualToleranciaEmpate = percentualToleranciaEmpate;
            // Null input becomes an empty list, and Nenhum entries are dropped while order and
            // duplicates are kept: [Nenhum, X] keeps only X, and [Nenhum] leaves PossuiDesempate
            // false.
            this._criteriosDesempate = (criteriosDesempate ?? new List<CriterioDesempateCotacao>())
                .Where(x => x != CriterioDesempateCotacao.Nenhum).ToList();
        }

        public ConfiguracaoApuracaoCotacao()
        {
        }

        /// <summary>
        /// Cria uma configuração padrão puramente comparando o preço unitário (menor preço vence).
        /// </summary>
        public static ConfiguracaoApuracaoCotacao MenorPreco()
        {
            // The rate and tolerance stay 0.00 and no criteria are given, so PossuiDesempate is
            // false and ties are not broken.
            return new ConfiguracaoApuracaoCotacao(
                considerarFrete: false,
                considerarOutrosCustos: false,
                considerarPrazoPagamento: false
            );
        }
    }
}
