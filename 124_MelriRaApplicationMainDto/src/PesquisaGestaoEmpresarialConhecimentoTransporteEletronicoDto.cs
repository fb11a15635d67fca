/*
 * Holds a page number, a page size and a start and end date-time for a search, with no checks;
 * unset values stay 0 and DateTime.MinValue.
 */
using System;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaGestaoEmpresarialConhecimentoTransporteEletronicoDto: InformacaoBaseDto {
        public short Pagina { get; set; }
        public short RegistrosPorPagina { get; set; }
        public DateTime DataHoraInicial { get; set; }
        public DateTime DataHoraFinal { get; set; }
    }
}
