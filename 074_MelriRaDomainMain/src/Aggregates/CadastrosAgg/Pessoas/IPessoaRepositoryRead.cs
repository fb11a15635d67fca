/*
 * Read contract for Pessoa with report queries: documents, birthdays by date range or single day,
 * mailing-list entries by month and segmentation, and overdue clients with a record-count
 * argument.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public interface IPessoaRepositoryRead : Infrastructure.Data.Core.Interfaces.IRepositoryRead<Pessoa>
    {
        IEnumerable<string> ObterDocumentos();
        /// <summary>
        /// tipoPessoa and ordenacao are plain integers, so their valid codes are not defined in
        /// this signature.
        /// </summary>
        IEnumerable<AniversarianteDto> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, Int32 tipoPessoa, int ordenacao);
        IEnumerable<AniversarianteDto> ObterAniversariantesDoDia(DateTime data, Int32 tipoPessoa);

        IEnumerable<Infrastructure.Crosscutting.Dto.Relatorios.PessoaMalaDiretaDto> ObterPessoaPorMesSegmentacao(int mes, int ordenacao);
        IEnumerable<ClienteInadimplenteDto> ObterClientesInadimplentes(int numeroRegistros);


    }
}
