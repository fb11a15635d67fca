/*
 * Exposes the conhecimento de transporte eletrônico operations over WCF by forwarding each call to
 * one method of IConhecimentoTransporteEletronicoAppService and returning its result unchanged.
 * Most calls also pass the injected user identity; ObterVeiculos and the two Task.Factory.StartNew
 * methods pass only their arguments. The class adds no logic of its own beyond this delegation.
 * Per-method Permissao attributes all name Modulo 83, with Direito 1, 2 or 3. Each request gets a
 * fresh instance, so the two readonly fields are the only state and are set once by the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall builds a new instance for every request, so ConcurrencyMode.Multiple does not lead
    /// to two requests sharing one instance's fields.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler, Protected]
    public class ConhecimentoTransporteEletronicoModuleService : IConhecimentoTransporteEletronicoModuleService
    {
        /// <summary>
        /// Held only to be handed on to the app service; this class never reads it itself.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        private readonly IConhecimentoTransporteEletronicoAppService _conhecimentoTransporteEletronicoAppService;

        /// <summary>
        /// WCF's default activation needs a parameterless constructor, so the host must supply both
        /// dependencies through its own instance creation.
        /// </summary>
        public ConhecimentoTransporteEletronicoModuleService(IUsuarioIdentity usuarioIdentity, IConhecimentoTransporteEletronicoAppService conhecimentoTransporteEletronicoAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _conhecimentoTransporteEletronicoAppService = conhecimentoTransporteEletronicoAppService;
        }

        /// <summary>
        /// Demands Direito 2, the same as AdicionarAsync; the reads below demand 1 and the changing
        /// operations demand 3.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 2)]
        public async Task<ConhecimentoTransporteEletronicoDto> ObterDtoAsync()
        {
            return await _conhecimentoTransporteEletronicoAppService.ObterDto(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAsync(PesquisaDto pesquisaDto)
        {
            return await _conhecimentoTransporteEletronicoAppService.PesquisarAsync(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Calls PesquisarAvancadaAsync, while PesquisarAvancadoAsync further down calls the
        /// separate PesquisarAvancado, so the two service operations can return different results
        /// for the same PesquisaDto.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAvacadoAsync(PesquisaDto pesquisaDto)
        {
            return await _conhecimentoTransporteEletronicoAppService.PesquisarAvancadaAsync(pesquisaDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 3)]
        public async Task<ConhecimentoTransporteEletronicoDto> TransmitirAsync(ConhecimentoTransporteEletronicoDto cte)
        {
            return await _conhecimentoTransporteEletronicoAppService.TransmitirAsync(cte, _usuarioIdentity);
        }

        /// <summary>
        /// Both strings are forwarded exactly as received; nothing here checks them for null or
        /// empty values.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 3)]
        public async Task<ConhecimentoTransporteEletronicoDto> Cancelar(string cteReferencia, string justificativa)
        {
            return await _conhecimentoTransporteEletronicoAppService.Cancelar(cteReferencia, justificativa, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 3)]
        public async Task<ConhecimentoTransporteEletronicoDto> AtualizarAsync(ConhecimentoTransporteEletronicoDto dto)
        {
            return await _conhecimentoTransporteEletronicoAppService.AtualizarAsync(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 2)]
        public async Task<ConhecimentoTransporteEletronicoDto> AdicionarAsync(ConhecimentoTransporteEletronicoDto dto)
        {
            return await _conhecimentoTransporteEletronicoAppService.AdicionarAsync(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Unlike the other calls, AtualizarDto takes the identity first and the DTO second.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 3)]
        public async Task<ConhecimentoTransporteEletronicoDto> AtualizarDtoAsync(ConhecimentoTransporteEletronicoDto dto)
        {
            return await _conhecimentoTransporteEletronicoAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _conhecimentoTransporteEletronicoAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Works on a CartaCorrecaoCTeDto rather than the CT-e DTO, as does TransmitirCCeCTeAsync,
        /// which takes only the idCCe string.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 3)]
        public async Task<CartaCorrecaoCTeDto> SalvarAsync(CartaCorrecaoCTeDto dto)
        {
            return await _conhecimentoTransporteEletronicoAppService.Salvar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 3)]
        public async Task<CartaCorrecaoCTeDto> TransmitirCCeCTeAsync(string idCCe)
        {
            return await _conhecimentoTransporteEletronicoAppService.TransmitirCceCTe(idCCe, _usuarioIdentity);
        }

        /// <summary>
        /// Returns XML as a plain string looked up by chaveAcesso, as does
        /// ObterXmlCteCancelamentoAsync.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)] 
        public async Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso)
        {
            return await _conhecimentoTransporteEletronicoAppService.ObterXmlCartaCorrecaoAsync(chaveAcesso, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public async Task<ImpressaoDFeDto> ObterDacteParaImpressao(string chaveAcesso)
        {
            return await _conhecimentoTransporteEletronicoAppService.ObterDacteParaImpressao(chaveAcesso, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public async Task<string> ObterXmlCteCancelamentoAsync(string chaveAcesso)
        {
            return await _conhecimentoTransporteEletronicoAppService.ObterXmlCteCancelamentoAsync(chaveAcesso, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public async Task<ConhecimentoTransporteEletronicoDto> ConsultarSituacao(ConhecimentoTransporteEletronicoDto dto)
        {
            return await _conhecimentoTransporteEletronicoAppService.ConsultarSituacao(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous and identity-free: only tomadorReferencia reaches the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public IEnumerable<VeiculoDto> ObterVeiculos(string tomadorReferencia)
        {
            return _conhecimentoTransporteEletronicoAppService.ObterVeiculos(tomadorReferencia);
        }

        /// <summary>
        /// Returns nothing to the client, so the caller learns only whether an exception was
        /// raised.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public void RecriarXml(ConhecimentoTransporteEletronicoDto dto)
        {
            _conhecimentoTransporteEletronicoAppService.RecriarXml(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Declares no Permissao attribute. It also passes no identity. The synchronous app-service
        /// call runs inside a task started by Task.Factory.StartNew so that it can be awaited. The
        /// captured ids sequence is handed over inside that task.
        /// </summary>
        public async Task<IEnumerable<ConhecimentoTransporteEletronicoDto>> ObterConhecimentosTransporteEletronicoPorReferencia(IEnumerable<string> idsConhecimentoTransporteEletronico)
        {
            return await Task.Factory.StartNew(() =>
            {
                return _conhecimentoTransporteEletronicoAppService.ObterConhecimentosTransporteEletronicoPorReferencia(idsConhecimentoTransporteEletronico);
            });
        }

        /// <summary>
        /// Uses the same StartNew wrapping for the synchronous ObterPessoasCadastro and passes the
        /// incoming PessoaDto sequence without the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 83, Direito = 1)]
        public async Task<IEnumerable<PessoaDto>> ObterPessoasCadastroAsync(IEnumerable<PessoaDto> pessoasDocumento)
        {
            return await Task.Factory.StartNew(() =>
            {
                return _conhecimentoTransporteEletronicoAppService.ObterPessoasCadastro(pessoasDocumento);
            });
        }
    }
}
