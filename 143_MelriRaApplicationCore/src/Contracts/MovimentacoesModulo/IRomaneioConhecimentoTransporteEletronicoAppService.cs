/*
 * Declares the application contract for romaneio records of conhecimento de transporte eletrônico
 * documents. It has the same shape as the romaneio de carga contract: generic company-scoped add
 * and update, a check for an already referenced document, history entries, paged search and two
 * reports. Every member here takes the caller's IUsuarioIdentity. The period report has no seller
 * filter.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IRomaneioConhecimentoTransporteEletronicoAppService :
        IAdicionarEmpresaAppService<RomaneioConhecimentoTransporteEletronicoDto>,
                                                  IAtualizarEmpresaAppService<RomaneioConhecimentoTransporteEletronicoDto>
    {
        /// <summary>
        /// Takes the referenced document's string reference and returns a bool.
        /// </summary>
        bool IsConhecimentoTransporteEletronicoReferenciadoAnteriormente(string conhecimentoTransporteEletronicoReferenciado, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns the full romaneio DTO, not the history entry that was added.
        /// </summary>
        RomaneioConhecimentoTransporteEletronicoDto AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity);
        Task<PaginaEntityDto> Pesquisar(PesquisaDto objetoPesquisa, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Filters by a date range and an int situation only; unlike the romaneio de carga summary,
        /// it has no seller parameter.
        /// </summary>
        RomaneioConhecimentoTransporteEletronicoResumoRelatorioDto ObterRomaneiosConhecimentoTransporteEletronicoPorPeriodoSituacao(DateTime dataInicial,
                                                                                                 DateTime dataFinal,
                                                                                                 int situacao,
                                                                                                 IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns a list of per-entry DTOs, not a single summary object.
        /// </summary>
        IEnumerable<RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto> ObterRomaneiosConhecimentoTransporteEletronicoPorCidadeEBairro(DateTime dataInicial,
                                                                                             DateTime dataFinal,
                                                                                             int situacao,
                                                                                             IUsuarioIdentity usuarioIdentity);
    }
}
