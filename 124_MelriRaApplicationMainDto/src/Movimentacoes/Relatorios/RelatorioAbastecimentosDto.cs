/*
 * Wraps a sequence of AbastecimentoDto rows for a report, starting empty rather than null.
 */
using System.Linq;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class RelatorioAbastecimentosDto
    {
        public IEnumerable<AbastecimentoDto> Abastecimentos { get; set; } = Enumerable.Empty<AbastecimentoDto>();
    }
}
