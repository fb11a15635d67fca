/*
 * Bundles one supply record with its list of movements and a status string, forming a single
 * report entry.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class RelatorioMovimentacaoAbastecimentoDto
    {
        /// <summary>
        /// Starts as an AbastecimentoDtoNull instance, so a new report already has a non-null
        /// supply object before one is assigned.
        /// </summary>
        public Movimentacoes.AbastecimentoDto Abastecimento { get; set; } = new AbastecimentoDtoNull();
        public IEnumerable<MovimentacaoAbastecimentoDto> Movimentacoes { get; set; } = Enumerable.Empty<MovimentacaoAbastecimentoDto>();
        public string Status { get; set; } = string.Empty;
    }

}
