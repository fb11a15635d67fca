/*
 * Exposes the Devolucao operations as a WCF service. Each method forwards its arguments to the
 * injected IDevolucaoAppService and returns that call's awaited result unchanged, and every
 * forwarded call also gets the injected IUsuarioIdentity. The two readonly fields are the only
 * state and are set once in the constructor. Most methods carry a Permissao Demand naming the
 * Devolucao module and a right (Consultar, Alterar or Adicionar), on top of the class-level
 * ApplicationErrorHandler and Protected attributes.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall gives each incoming call its own instance, so Multiple concurrency never has two
    /// calls sharing one instance or its fields.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class DevolucaoModuleService : IDevolucaoModuleService, IAdicionar<DevolucaoDto>, IAtualizar<DevolucaoDto>, IPesquisaAtivosInativosCustom
    {
        private readonly IDevolucaoAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// There is no parameterless constructor, so the host must create instances through
        /// something that supplies both dependencies. They are stored without null checks, so a
        /// null only fails when a method first uses it.
        /// </summary>
        public DevolucaoModuleService(IDevolucaoAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// This is the PesquisaDto-driven paged search. Here the identity is the second argument,
        /// while the string-based overload below passes it first.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            return await _appService.PesquisarAtivos(pesquisa, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _appService.PesquisarInativos(pesquisa, _usuarioIdentity);
        }

        /// <summary>
        /// Demands Alterar rather than Adicionar. The whole DTO goes to the app service, and the
        /// DTO it returns is handed back as is.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Alterar)]
        public async Task<DevolucaoDto> GerarCredito(DevolucaoDto dto)
        {           
            return await _appService.GerarCredito(dto, _usuarioIdentity);
        }

        public async Task<DevolucaoDto> Cancelar(string dtoId)
        {
            return await _appService.Cancelar(dtoId, _usuarioIdentity);
        }

        /// <summary>
        /// isCancelamento is passed through untouched between the DTO and the identity, so how a
        /// cancellation differs from a normal adjustment is decided entirely by the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Alterar)]
        public async Task<DevolucaoDto> AdicionarAjusteEstoqueMei(DevolucaoDto dto, bool isCancelamento)
        {
           return await _appService.AdicionarAjusteEstoqueMei(dto, isCancelamento,  _usuarioIdentity);           
        }

        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Alterar)]
        public async Task<DevolucaoDto> AjustarEstoqueDevolucaoDav(DevolucaoDto dto)
        {
            return await _appService.AjustarEstoqueDevolucaoDav(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Both dates, pessoaReferencia and the TipoDevolucaoPesquisa filter reach the app service
        /// unchanged. No range check happens here, so a dataInicial later than dataFinal is
        /// forwarded as given.
        /// </summary>
        public async Task<IEnumerable<DevolucaoDto>> DevolucoesPorPeriodo(DateTime dataInicial, DateTime dataFinal,
            string pessoaReferencia, TipoDevolucaoPesquisa tipoDevolucao)
        {
            return await _appService.DevolucoesPorPeriodo(dataInicial, dataFinal, pessoaReferencia, tipoDevolucao,
                _usuarioIdentity);
        }

        /// <summary>
        /// AdicionarAsync and AtualizarAsync satisfy IAdicionar and IAtualizar by delegating to the
        /// app service's Adicionar and Atualizar, demanding the Adicionar and Alterar rights
        /// respectively.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Adicionar)]
        public async Task<DevolucaoDto> AdicionarAsync(DevolucaoDto dto)
        {
            return await _appService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Alterar)]
        public async Task<DevolucaoDto> AtualizarAsync(DevolucaoDto dto)
        {
            return await _appService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// This overload searches by free text with a page number and page size as short values.
        /// Both are forwarded without bounds checks.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _appService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _appService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// The product enumerable is passed straight through without being enumerated here, so any
        /// deferred query behind it runs inside the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<IEnumerable<ItemDevolucaoMovimentacaoDto>> ObterMovimentacoesPorProdutoDevolucao(string pessoaReferencia, IEnumerable<ProdutoServicoEmpresaDto> produtos)
        {
            return await _appService.ObterMovimentacoesPorProdutoDevolucao(pessoaReferencia, produtos, _usuarioIdentity);
        }

        /// <summary>
        /// The movement references and devolucaoId are forwarded together, and the balance
        /// calculation happens entirely in the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (Int32)EnumPermissaoModulo.Devolucao, Direito = (Int32)EnumPermissaoDireito.Consultar)]
        public async Task<IEnumerable<ItemDevolucaoDto>> ObterSaldoItensDevolucao(IEnumerable<string> movimentacoesReferencia, string devolucaoId)
        {
            return await _appService.ObterSaldoItensDevolucao(movimentacoesReferencia, devolucaoId, _usuarioIdentity);
        }
    }
}
