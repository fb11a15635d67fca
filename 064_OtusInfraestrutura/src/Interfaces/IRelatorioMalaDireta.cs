/*
 * Async source of PessoaMalaDiretaDto records for a mala direta report.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IRelatorioMalaDireta
    {
        Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoasMalaDireta();
    }
}
