/*
 * Exposes the Cardapio operations as a WCF service that forwards each call to ICardapioAppService,
 * usually along with the caller's IUsuarioIdentity. The search, update, add, DTO-preparation and
 * menu-order methods sit on module 72. The three Ifood methods demand module 113, with an
 * Integration value instead of a Permissao value as the right. No state lives beyond the two
 * injected fields, and PerCall instancing gives each request its own instance.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class CardapioModuleService : ICardapioModuleService
    {
        private readonly ICardapioAppService _cardapioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public CardapioModuleService(
            ICardapioAppService cardapioAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _cardapioAppService = cardapioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #region Services Hibrido

        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(
                    string informacao,
                    short pagina,
                    short tamanho)
        {
            // The identity goes first for both searches, while Atualizar and Adicionar take it
            // last.
            return await _cardapioAppService.PesquisarAtivos(
                _usuarioIdentity,
                informacao,
                pagina,
                tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Alterar)]
        public async Task<CardapioDto> AtualizarAsync(
            CardapioDto dto)
        {
            return await _cardapioAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(
                    string informacao,
                    short pagina,
                    short tamanho)
        {
            return await _cardapioAppService.PesquisarInativos(
                _usuarioIdentity,
                informacao,
                pagina,
                tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Inserir)]
        public async Task<CardapioDto> AdicionarAsync(
            CardapioDto dto)
        {
            return await _cardapioAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// This method needs only the Consultar right even though its name mirrors AtualizarAsync.
        /// It passes only the DTO to PreencherDto, with no identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Consultar)]
        public async Task<CardapioDto> AtualizarDtoAsync(
            CardapioDto dto)
        {
            return await _cardapioAppService.PreencherDto(dto);
        }

        /// <summary>
        /// It takes no input and no identity, yet it demands the same Inserir right as
        /// AdicionarAsync.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Inserir)]
        public async Task<CardapioDto> ObterDtoAsync()
        {
            return await _cardapioAppService.ObterDto();
        }

        #endregion Services Hibrido

        /// <summary>
        /// Reading the order demands Inserir rather than Consultar, the same right
        /// SalvarOrdemCardapio demands, so one right covers both reading and saving the order.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Inserir)]
        public IEnumerable<ItemOrdemCardapioDto> ObterOrdemCardapio()
        {
            return _cardapioAppService.ObterOrdemCardapio(_usuarioIdentity);
        }

        /// <summary>
        /// Direito is an Integration enum value cast to int, so these three methods are checked
        /// against module 113 with that value rather than a Consultar, Alterar or Inserir right.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 113, Direito = (int)Integration.IFood)]
        public async Task EnviarCardapioIfoodAsync(string cardapioReferencia)
        {
            await _cardapioAppService.EnviarCardapioIfoodAsync(cardapioReferencia, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 113, Direito = (int)Integration.IFood)]
        public async Task AtualizarPrecosIfoodAsync()
        {
            // The second argument is fixed at true here; callers of this service cannot choose it.
            await _cardapioAppService.AtualizarPrecosIfoodAsync(_usuarioIdentity, true);
        }

        [Permissao(SecurityAction.Demand, Modulo = 113, Direito = (int)Integration.IFood)]
        public async Task ExcluirProdutosIfoodAsync()
        {
            await _cardapioAppService.ExcluirProdutosIfoodAsync(_usuarioIdentity);
        }

        /// <summary>
        /// This method is synchronous and returns nothing, and here the identity is the first
        /// argument.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 72, Direito = (int)Permissao.Inserir)]
        public void SalvarOrdemCardapio(IEnumerable<ItemOrdemCardapioDto> itens)
        {
            _cardapioAppService.SalvarOrdemCardapio(_usuarioIdentity, itens);
        }

        public async Task<IEnumerable<CardapioRelatorioDto>> ObterCardapiosRelatorio(string itemReferencia)
        {
            return await _cardapioAppService.ObterCardapiosRelatorio(itemReferencia, _usuarioIdentity);
        }
    }
}
