/*
 * Pairs a collaborator with a sequence of commissions for reporting. Both start as empty values: a
 * null-object person and an empty sequence.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Financeiros.Comissoes
{
    public class RelatorioComissaoDto
    {
        public PessoaDto Colaborador { get; set; } = new PessoaDtoNull();

        public IEnumerable<ComissaoDto> Comissoes { get; set; } = Enumerable.Empty<ComissaoDtoNull>();
    }
}
