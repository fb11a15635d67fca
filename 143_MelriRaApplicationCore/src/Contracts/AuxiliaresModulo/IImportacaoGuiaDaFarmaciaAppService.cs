/*
 * Mirrors the ABC Farma import contract for Guia da Farmacia files. It loads initialization data,
 * imports a file described by ImportacaoGuiaDaFarmaciaDto, and lists HistoricoConsultaDto history
 * by TipoHistoricoConsulta, and the import returns that same history type.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesGuiaDaFarmacia;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IImportacaoGuiaDaFarmaciaAppService
    {
        Task<ImportacaoGuiaDaFarmaciaDadosDto> ObterDadosInicializacao();
        Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoGuiaDaFarmacia(ImportacaoGuiaDaFarmaciaDto importacaoGuiaDaFarmaciaDto);
        Task<IEnumerable<HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta);
    }
}
