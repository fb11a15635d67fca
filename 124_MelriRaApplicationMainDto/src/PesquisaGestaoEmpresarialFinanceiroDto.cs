/*
 * Holds financial-search filters and paging on top of InformacaoBaseDto: a reference account that
 * is never null, an active/inactive filter, a choice of which date the range applies to, a
 * date-time range, a page number and a page size. Only ContaReferencia has guarded accessors.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaGestaoEmpresarialFinanceiroDto: InformacaoBaseDto {
        private string _contaReferencia = String.Empty;
        public string ContaReferencia { 
            get { 
                return _contaReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialFinanceiroDto::ContaReferencia()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialFinanceiroDto::ContaReferencia()' to null.");
                }
                _contaReferencia = value;
            }
        }
        public FiltroAtivoInativo FiltroAtivoInativo { get; set; }
        /// <summary>
        /// Starts as Emissao, while FiltroAtivoInativo has no initialiser and keeps its enum's zero
        /// value.
        /// </summary>
        public FiltroDataHoraFinanceiro FiltroDataHora { get; set; } = FiltroDataHoraFinanceiro.Emissao;
        /// <summary>
        /// Nothing here orders or validates the two date-time bounds; unset, both are
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraInicial { get; set; }
        public DateTime DataHoraFinal { get; set; }
        public short Pagina { get; set; }
        public short RegistrosPorPagina { get; set; }
    }
}
