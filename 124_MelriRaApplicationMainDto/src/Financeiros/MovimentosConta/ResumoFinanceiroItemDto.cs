/*
 * Extends the base summary entry with a timestamp and two nested lists of base entries, which
 * carry the same credit, debit and total shape one level down.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    public class ResumoFinanceiroItemDto : ResumoFinanceiroItemBaseDto
    {
        /// <summary>
        /// Left unset, this holds DateTime's default value rather than null.
        /// </summary>
        public System.DateTime DataHora { get; set; }

        /// <summary>
        /// Both nested lists start empty, so an entry with no plan or cost-center lines still
        /// enumerates safely.
        /// </summary>
        private IEnumerable<ResumoFinanceiroItemBaseDto> planosDeConta = Enumerable.Empty<ResumoFinanceiroItemBaseDto>();
        public IEnumerable<ResumoFinanceiroItemBaseDto> PlanosDeConta { get { return this.planosDeConta; } set { this.planosDeConta = value; } }

        private IEnumerable<ResumoFinanceiroItemBaseDto> centrosDeCusto = Enumerable.Empty<ResumoFinanceiroItemBaseDto>();
        public IEnumerable<ResumoFinanceiroItemBaseDto> CentrosDeCusto { get { return this.centrosDeCusto; } set { this.centrosDeCusto = value; } }
    }
}
