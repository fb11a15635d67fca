/*
 * Exposes the object register as a WCF service. Its operations cover add and update, paged search
 * of active and inactive records, preparing a blank or filled DTO, four date-bounded history
 * queries, lookups by person, by reference or for movement, and a check for an already registered
 * plate. Each method is a single pass-through to the injected application service and returns its
 * result unchanged. Only the history queries read the user identity, and from it they take just
 * IdEmpresa.
 */
using System;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Enums;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// A new instance is built per request, so the two readonly fields belong to one call only.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ObjetoModuleService : IObjetoModuleService
    {
        private readonly IObjetoAppService _objetoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ObjetoModuleService(IObjetoAppService objetoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _objetoAppService = objetoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Adicionar)]
        public async Task<ObjetoDto> AdicionarAsync(ObjetoDto dto)
        {
            return await _objetoAppService.Adicionar(dto);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Atualizar)]
        public async Task<ObjetoDto> AtualizarAsync(ObjetoDto dto)
        {
            return await _objetoAppService.Atualizar(dto);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _objetoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _objetoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Filling a DTO is gated by the Atualizar right, not Pesquisar. The task is returned
        /// without awaiting it. If PreencherDto throws before it produces a task, the exception
        /// leaves this method directly, whereas the awaited methods above deliver it through their
        /// returned task.
        /// </summary>
        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Atualizar)]
        public Task<ObjetoDto> AtualizarDtoAsync(ObjetoDto dto)
        {
            return _objetoAppService.PreencherDto(dto);
        }

        /// <summary>
        /// Getting an empty DTO needs the Adicionar right, the same right AdicionarAsync requires.
        /// </summary>
        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Adicionar)]
        public Task<ObjetoDto> ObterDtoAsync()
        {
            return _objetoAppService.ObterDto();
        }

        /// <summary>
        /// All four history queries share one shape: the object, a start date and an end date, plus
        /// the IdEmpresa read from the injected identity at call time. How the date range is
        /// bounded and what an inverted range yields is left to the application service.
        /// </summary>
        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public IEnumerable<HistoricoTecnicoObjetoDto> ObterHistoricosTecnicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal)
        {
            return _objetoAppService.ObterHistoricosTecnicoObjeto(objetoDto, dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosServicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal)
        {
            return _objetoAppService.ObterHistoricosServicoObjeto(objetoDto, dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosProdutoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal)
        {
            return _objetoAppService.ObterHistoricosProdutoObjeto(objetoDto, dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public IEnumerable<HistoricoDavOsObjetoDto> ObterHistoricosDavOsObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal)
        {
            return _objetoAppService.ObterHistoricosDavOsObjeto(objetoDto, dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Like AtualizarDtoAsync, this returns the application task without async/await, even
        /// though its name has no Async suffix.
        /// </summary>
        [Permissao(Modulo = (int) Modulo.CadastroObjeto, Direito = (int) Direito.Pesquisar)]
        public Task<IEnumerable<ObjetoDto>> ObterObjetosPorPessoa(string pessoaReferencia)
        {
            return _objetoAppService.ObterObjetosPorPessoa(pessoaReferencia);
        }

        /// <summary>
        /// Synchronous, and it forwards the whole sequence of references. What an empty or null
        /// sequence produces is decided by the application service.
        /// </summary>
        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public IEnumerable<MovimentacaoObjetoDto> ObterObjetosParaMovimentacao(IEnumerable<string> objetosReferencia)
        {
            return _objetoAppService.ObterObjetosParaMovimentacao(objetosReferencia);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public IEnumerable<ObjetoDto> ObterObjetosAtivosLocacao()
        {
            return _objetoAppService.ObterObjetosAtivosLocacao();
        }

        /// <summary>
        /// This is the only operation in the class without a Permissao attribute. It delegates to
        /// VerificarPlacaJaCadastrada and returns that bool unchanged, with the reference passed
        /// alongside the plate.
        /// </summary>
        public bool VeiculoJaCadastrado(string placa, string objetoReferencia)
        {
            return _objetoAppService.VerificarPlacaJaCadastrada(placa, objetoReferencia);
        }

        [Permissao(Modulo = (int)Modulo.CadastroObjeto, Direito = (int)Direito.Pesquisar)]
        public ObjetoDto ObterObjetoPorReferencia(string objetoReferencia)
        {
            return _objetoAppService.ObterObjetoPorReferencia(objetoReferencia);
        }
    }
}
