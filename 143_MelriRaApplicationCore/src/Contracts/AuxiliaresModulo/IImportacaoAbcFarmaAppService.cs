/*
 * Declares the asynchronous import flow for ABC Farma files. The flow loads initialization data,
 * imports a file described by ImportacaoAbcFarmaDto, and lists consultation history by
 * TipoHistoricoConsulta, with the import returning entries of the same HistoricoConsultaDto type
 * as the history query.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IImportacaoAbcFarmaAppService
    {
        Task<ImportacaoAbcFarmaDadosDto> ObterDadosInicializacao();
        Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoAbcFarma(ImportacaoAbcFarmaDto importacaoAbcFarmaDto);
        Task<IEnumerable<HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta);
    }
}
