/*
 * Exposes service-order documents through WCF by forwarding create, update, effectuation, status
 * change, search and attachment queries to IDocumentoAuxiliarVendaOrdemServicoAppService. Create
 * and update demand Direito 12 on both module 42 and module 88, and effectuation demands it only
 * on 42. The read operations demand Direito 1 on one or both modules, while SalvarTipoAnexo and
 * AlterarStatusAsync have no demand. The class is marked NoProtected rather than Protected. Calls
 * pass the full identity, only IdEmpresa, or nothing, the last for attachment and image lookups
 * and for SalvarTipoAnexo.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class DocumentoAuxiliarOrdemServicoModuleService : IDocumentoAuxiliarOrdemServicoModuleService, ICrudMovimentacaoService<MovimentacaoDto>
    {
        private readonly IDocumentoAuxiliarVendaOrdemServicoAppService _documentoAuxiliarVendaOrdemServicoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DocumentoAuxiliarOrdemServicoModuleService(
            IDocumentoAuxiliarVendaOrdemServicoAppService documentoAuxiliarVendaOrdemServicoAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _documentoAuxiliarVendaOrdemServicoAppService = documentoAuxiliarVendaOrdemServicoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Both attributes apply, so the call carries demands on module 42 and module 88 with the
        /// same Direito value.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 42/*MOVIMENTACOES*/, Direito = 12)]
        [Permissao(SecurityAction.Demand, Modulo = 88/*ORDEM SERVICO*/, Direito = 12)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _documentoAuxiliarVendaOrdemServicoAppService.AdicionarAsync(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42/*MOVIMENTACOES*/, Direito = 12)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            return await _documentoAuxiliarVendaOrdemServicoAppService.Efetivar(id, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42/*MOVIMENTACOES*/, Direito = 12)]
        [Permissao(SecurityAction.Demand, Modulo = 88/*ORDEM SERVICO*/, Direito = 12)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _documentoAuxiliarVendaOrdemServicoAppService.AtualizarAsync(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Searches with only the caller's IdEmpresa and demands read rights on module 88 alone,
        /// while the attachment queries below demand module 42 as well.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 88/*ORDEM SERVICO*/, Direito = 1)]
        public async Task<IEnumerable<MovimentacaoDto>> ObterOrdemServico(PesquisaDto pesquisa)
        {
            return await _documentoAuxiliarVendaOrdemServicoAppService.ObterOrdemServico(pesquisa, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42/*MOVIMENTACOES*/, Direito = 1)]
        [Permissao(SecurityAction.Demand, Modulo = 88/*ORDEM SERVICO*/, Direito = 1)]
        public async Task<IEnumerable<AnexoObjetoDto>> ObterImagens(string davOsReferencia, string objetoReferencia)
        {
            // No identity is passed, so the lookup is keyed only by the document reference and the
            // object reference.
            return await _documentoAuxiliarVendaOrdemServicoAppService.ObterImagens(davOsReferencia, objetoReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42/*MOVIMENTACOES*/, Direito = 1)]
        [Permissao(SecurityAction.Demand, Modulo = 88/*ORDEM SERVICO*/, Direito = 1)]
        public async Task<IEnumerable<AnexoObjetoDto>> ObterArquivos(string davOsReferencia, string objetoReferencia)
        {
            // Mirrors ObterImagens with the same two references and demands, but asks the
            // application service for files instead of images.
            return await _documentoAuxiliarVendaOrdemServicoAppService.ObterArquivos(davOsReferencia, objetoReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42/*MOVIMENTACOES*/, Direito = 1)]
        [Permissao(SecurityAction.Demand, Modulo = 88/*ORDEM SERVICO*/, Direito = 1)]
        public async Task<IEnumerable<ImagemAnimalDto>> ObterImagensAnimal(string davOsReferencia, string animalReferencia)
        {
            // Same shape as ObterImagens, keyed by an animal reference and returning
            // ImagemAnimalDto instead of AnexoObjetoDto.
            return await _documentoAuxiliarVendaOrdemServicoAppService.ObterImagensAnimal(davOsReferencia, animalReferencia);
        }

        /// <summary>
        /// Synchronous, returns nothing, and passes neither the identity nor the company id along
        /// with the document.
        /// </summary>
        public void SalvarTipoAnexo(MovimentacaoDto movimentacaoDto)
        {
            _documentoAuxiliarVendaOrdemServicoAppService.SalvarTipoAnexo(movimentacaoDto);
        }

        /// <summary>
        /// Changes the status of the document identified by movimentacaoReferencia and returns the
        /// MovimentacaoDto the application service produces.
        /// </summary>
        public async Task<MovimentacaoDto> AlterarStatusAsync(string movimentacaoReferencia, StatusDocumentoAuxiliarOrdemServicoDto status)
        {
             return await _documentoAuxiliarVendaOrdemServicoAppService.AlterarStatusAsync(movimentacaoReferencia, status, _usuarioIdentity);
        }
    }
}
