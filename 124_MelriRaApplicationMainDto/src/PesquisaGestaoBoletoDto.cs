/*
 * Holds boleto-search filters and paging on top of InformacaoBaseDto: three enum filters, a
 * reference-account string, and a page number with a page size. Only ContaReferencia is guarded;
 * it starts empty and its setter throws ArgumentNullException on null.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaGestaoBoletoDto: InformacaoBaseDto {
        /// <summary>
        /// The three enum filters have no initialisers, so each holds its enum's zero value until
        /// set.
        /// </summary>
        public FiltroAtivoInativo FiltroAtivoInativo { get; set; }
        public SituacaoBoleto FiltroSituacaoBoleto { get; set; }
        public SituacaoAntecipacaoBoleto FiltroSituacaoAntecipacaoBoleto { get; set; }
        private string _contaReferencia = String.Empty;
        public string ContaReferencia { 
            get { 
                return _contaReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGestaoBoletoDto::ContaReferencia()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGestaoBoletoDto::ContaReferencia()' to null.");
                }
                _contaReferencia = value;
            }
        }
        /// <summary>
        /// Both paging values are short, so they range from -32768 to 32767 and start at 0; nothing
        /// here rejects zero or negative values.
        /// </summary>
        public short Pagina { get; set; }
        public short RegistrosPorPagina { get; set; }
    }
}
