/*
 * Annual trial-balance result: adds to the shared header a sequence of monthly rows and a sequence
 * of annual totals. Both start as empty sequences, so readers can enumerate them without a null
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class BalanceteAnualDto
        : BalanceteBaseDto
    {
        /// <summary>
        /// NullGuard with ValidationFlags.All rejects null assignments, so a property never set
        /// returns this empty default.
        /// </summary>
        private IEnumerable<BalanceteAnualItemDto> _itens = Enumerable.Empty<BalanceteAnualItemDto>();
        private IEnumerable<TotalizacaoItemAnualDto> _totais = Enumerable.Empty<TotalizacaoItemAnualDto>();

        public IEnumerable<BalanceteAnualItemDto> Itens
        {
            get => _itens;
            set => _itens = value;
        }

        public IEnumerable<TotalizacaoItemAnualDto> Totais
        {
            get => _totais;
            set => _totais = value;
        }
    }
}
