/*
 * Searches and fetches NCM/NBS codes in the context of a state IBGE code. It offers paged text
 * searches over both kinds of code or over only one, lookups by one or many codes, the full list,
 * and an update of IBPT data for code zero.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;

namespace MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS
{
    public interface INCMNBSService
    {
        void AtualizarArquivoIBPTCodigoZero(NCMNBS ncm, int codigoIbgeUf);
        /// <summary>
        /// Each search defaults to page 1 with 30 entries per page.
        /// </summary>
        IPage<NCMNBS> PesquisarNCMNBS(string informacao, int codigoIbgeUf, short pagina = 1, short tamanho = 30);
        IPage<NCMNBS> PesquisarNBS(string informacao, int codigoIbgeUf, short pagina = 1, short tamanho = 30);
        IPage<NCMNBS> PesquisarNCM(string informacao, int codigoIbgeUf, short pagina = 1, short tamanho = 30);

        NCMNBS ObterPorCodigo(string codigo, int codigoIbgeUf);
        IEnumerable<NCMNBS> ObterPorCodigos(IEnumerable<string> codigos, int codigoIbgeUf);
        IEnumerable<NCMNBS> ObterTodos(int codigoIbgeUf);
    }
}
