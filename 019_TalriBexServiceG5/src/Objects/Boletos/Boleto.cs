/*
 * Data record for a Boleto with its list of HistoricoBoleto entries, a StatusProcessamentoDoBoleto
 * enum and several optional dates.
 */
using System;
using System.Collections.Generic;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Boletos
{
    public class Boleto
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public long NossoNumero { get; set; }
        /// <summary>
        /// These three dates are nullable, so null stays distinct from any real date, including
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DataProcessamento { get; set; }
        public DateTime? DataRemessa { get; set; }
        public DateTime? DataImpressao { get; set; }
        public int NumeroSequenciaArquivoRemessa { get; set; }
        /// <summary>
        /// No initializer, so the list is null until a caller assigns one.
        /// </summary>
        public IList<HistoricoBoleto> HistoricosBoleto { get; set; }
        public StatusProcessamentoDoBoleto StatusProcessamentoDoBoleto { get; set; }
        public string NossoNumeroParaQuitar { get; set; }
        public int ContaId { get; set; }
        public int PagarReceberId { get; set; }
    }
}
