/*
 * Combines the shared company-scoped CRUD, add, update, active and inactive search and reference
 * contracts for InternacaoDto with hospitalization-specific queries and a save. The queries cover
 * ongoing hospitalizations, those of one animal (also wrapped in ApiData for mobile), a date-range
 * report, medical prescriptions and the items of a hospitalization.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IInternacaoAppService :
        ICrudEmpresaAppService<InternacaoDto>,
        IAdicionarEmpresaAppService<InternacaoDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<InternacaoDto>,
        IReferenciaAppService<InternacaoDto>,
        IReferenciaAtualizarAppService<InternacaoDto>
    {
        Task<IEnumerable<InternacaoDto>> ObterInternacoesEmAndamento(PesquisaDto pesquisa, bool mostrarObitosEAltas, string empresaReferencia);
        /// <summary>
        /// Like the report query below, this takes no company reference or user identity, only the
        /// hospitalization reference.
        /// </summary>
        IEnumerable<PrescricaoMedicaDto> ObterPrescricoesMedicasPorInternacoesId(string internacaoReferencia);
        Task<IEnumerable<InternacaoDto>> ObterInternacoesPorAnimal(string animalReferencia, string empresaReferencia);
        Task<ApiData<IEnumerable<InternacaoMobileDto>>> ObterInternacoesPorAnimalMobile(string animalReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes no company reference or user identity, unlike the in-progress and per-animal
        /// queries.
        /// </summary>
        Task<IEnumerable<InternacaoRelatorioDto>> ObterInternacoesRelatorio(DateTime dataInicial, DateTime dataFinal, string animalReferencia, bool exibirObitosAltas);
        IEnumerable<ItemDto> ObterItensInternacao(string internacaoReferencia, string empresaReferencia);
        /// <summary>
        /// The itens argument defaults to null, so a call that omits it passes no item list along
        /// with the hospitalization.
        /// </summary>
        Task<InternacaoDto> SalvarInternacao(InternacaoDto internacao, IUsuarioIdentity usuarioIdentity, IEnumerable<ItemDto> itens = null);
        /// <summary>
        /// Synchronous, with no identity or return value; it takes only the hospitalization
        /// reference string.
        /// </summary>
        void SetarInternacaoEdicao(string internacaoReferencia);
    }
}
