/*
 * Carries an account's balance figures and its list of movements for the mobile side. The overall
 * balance and the period balance, credit and debit totals are separate values. Movements are held
 * as a sequence of MovimentoMobileDto.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ContaMovimentacaoMobileDto : BaseDto
    {
        private string id = string.Empty;
        public virtual string Id
        {
            get => id;
            set => id = value;
        }
        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }
        public virtual decimal Saldo { get; set; }
        /// <summary>
        /// None of these values is computed from the others; for example, SaldoPeriodo is not
        /// derived from CreditoPeriodo minus DebitoPeriodo.
        /// </summary>
        public virtual decimal SaldoPeriodo { get; set; }
        public virtual decimal CreditoPeriodo { get; set; }
        public virtual decimal DebitoPeriodo { get; set; }
        /// <summary>
        /// Starts as an empty sequence, so enumerating Movimentos on a new instance yields nothing
        /// instead of throwing.
        /// </summary>
        private IEnumerable<MovimentoMobileDto> movimentos = Enumerable.Empty<MovimentoMobileDto>();
        public virtual IEnumerable<MovimentoMobileDto> Movimentos
        {
            get => movimentos;
            set => movimentos = value;
        }

        public ContaMovimentacaoMobileDto()
        {
        }
    }
}
