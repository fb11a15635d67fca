/*
 * Declares the object registry contract. Generic CRUD, reference access and paged active and
 * inactive search come from the inherited interfaces. The members added here cover per-object
 * histories by period and company, lookups by person or reference, mobile paging, leasing objects,
 * saving and plate data. Synchronous and Task-returning members are mixed, so callers await only
 * the latter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IObjetoAppService : ICrudAppService<ObjetoDto>, IAdicionarAppService<ObjetoDto>, IAtualizarAppService<ObjetoDto>,
        IPesquisaAtivosAppService, IPesquisaInativosAppService, IReferenciaAtualizarAppService<ObjetoDto>, IReferenciaAppService<ObjetoDto>
    {
        /// <summary>
        /// All four history queries share one parameter set: the object DTO, a start and end date
        /// and a company id string. The service and product histories return the same
        /// HistoricoProdutoServicoObjetoDto type.
        /// </summary>
        IEnumerable<HistoricoTecnicoObjetoDto> ObterHistoricosTecnicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosServicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosProdutoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        IEnumerable<HistoricoDavOsObjetoDto> ObterHistoricosDavOsObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<ObjetoDto>> ObterObjetosPorPessoa(String pessoaReferencia);
        ObjetoDto ObterObjetoPorReferencia(String objetoReferencia);
        /// <summary>
        /// Page is a short, so it cannot exceed 32767, and lastTs is a TimeSpan, not a DateTime.
        /// </summary>
        Task<ApiData<IEnumerable<ObjetoMobileDto>>> ObterMobile(short pagina, int registros, TimeSpan lastTs);
        IEnumerable<MovimentacaoObjetoDto> ObterObjetosParaMovimentacao(IEnumerable<String> objetosReferencia);
        IEnumerable<ObjetoDto> ObterObjetosAtivosLocacao();
        Task<ApiData<ObjetoMobileDto>> Salvar(ObjetoDto dto, IUsuarioIdentity usuarioIdentity);
        ApiData<PlacaDto> ObterDadosPlaca(string placa, IUsuarioIdentity usuarioIdentity);
        bool VerificarPlacaJaCadastrada(String placa, String objetoReferencia);
    }
}
