/*
 * Pairs one ObjetoDto with the report lines that relate it to people.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class RelatorioObjetoPessoaDto
    {
        /// <summary>
        /// Starts as an ObjetoDtoNull instance, so a new report has an object to read before one is
        /// assigned.
        /// </summary>
        public ObjetoDto Objeto { get; set; } = new ObjetoDtoNull();
        public IEnumerable<RelatorioObjetoPessoaItemDto> Itens { get; set; } = Enumerable.Empty<RelatorioObjetoPessoaItemDto>();
    }

}
