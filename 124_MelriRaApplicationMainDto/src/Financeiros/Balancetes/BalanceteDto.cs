/*
 * Single-period trial balance: adds to the shared header a sequence of account rows and a sequence
 * of typed totals, both defaulting to empty sequences.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class BalanceteDto
       : BalanceteBaseDto
    {
        /// <summary>
        /// Unlike BalanceteAnualDto, each row here carries one Valor rather than twelve monthly
        /// amounts.
        /// </summary>
        private IEnumerable<BalanceteItemDto> _itens = Enumerable.Empty<BalanceteItemDto>();
        private IEnumerable<TotalizacaoItemDto> _totais = Enumerable.Empty<TotalizacaoItemDto>();
        public IEnumerable<BalanceteItemDto> Itens
        {
            get => _itens;
            set => _itens = value;
        }

        public IEnumerable<TotalizacaoItemDto> Totais
        {
            get => _totais;
            set => _totais = value;
        }
    }
}
