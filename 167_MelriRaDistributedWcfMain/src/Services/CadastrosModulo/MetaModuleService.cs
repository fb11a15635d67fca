/*
 * Exposes Meta operations over WCF by forwarding each call to IMetaAppService. The add, update,
 * search and dto calls pass only their own arguments, while the report queries ObterMetas and
 * ObterMetaGeral also hand over the caller's _usuarioIdentity. Every method carries a Permissao
 * tag on the Meta module. Adicionar gates AdicionarAsync and ObterDtoAsync, Alterar gates
 * AtualizarAsync and AtualizarDtoAsync, and ConsultarEMetaVendedorCadastro gates the searches and
 * reports.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using Direitos = MelriRa.Infrastructure.Crosscutting.Constants.Direitos;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MetaModuleService : IMetaModuleService
    {
        private readonly IMetaAppService _metaAppService;
        /// <summary>
        /// Read only by ObterMetas and ObterMetaGeral; no other method touches it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Stores both dependencies without checking for null.
        /// </summary>
        public MetaModuleService(IMetaAppService metaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _metaAppService = metaAppService;
            _usuarioIdentity = usuarioIdentity;
        }
       
        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.Adicionar)]
        public async Task<MetaDto> AdicionarAsync(MetaDto metaDto)
        {
            return await _metaAppService.Adicionar(metaDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.ConsultarEMetaVendedorCadastro)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // Unlike the AgrupamentoQuarto search, no identity is passed here; pagina and tamanho
            // reach the application service unchanged.
            return await _metaAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.Alterar)]
        public async Task<MetaDto> AtualizarAsync(MetaDto dto)
        {
            return await _metaAppService.Atualizar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.ConsultarEMetaVendedorCadastro)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _metaAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.Alterar)]
        public async Task<MetaDto> AtualizarDtoAsync(MetaDto dto)
        {
            // Requires Alterar rather than a query right, and PreencherDto receives only the dto.
            return await _metaAppService.PreencherDto(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.Adicionar)]        
        public async Task<MetaDto> ObterDtoAsync()
        {
            return await _metaAppService.ObterDto();
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.ConsultarEMetaVendedorCadastro)]        
        public Task<IEnumerable<ItensMovimentadosPorVendedorMetaDto>> ObterMetas(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo)
        {
            // mesAnoBase, origem, situacao and tipoBaseCalculo are forwarded without checks, and
            // origem and situacao stay plain ints at this layer.
            return _metaAppService.ObterMetas(mesAnoBase, origem,situacao, tipoBaseCalculo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.Meta, Direito = (int)Direitos.Meta.ConsultarEMetaVendedorCadastro)]        
        public Task<MetaGeralRelatorioDto> ObterMetaGeral(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo)
        {
            // Same arguments, right and direct task return as ObterMetas, but the result is a
            // single MetaGeralRelatorioDto.
            return _metaAppService.ObterMetaGeral(mesAnoBase, origem,situacao, tipoBaseCalculo, _usuarioIdentity);
        }
    }
}
