using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Enum;

using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;




namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// This class implements several generic CRUD and search contracts so shared client code can
    /// call it through those interfaces.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class InutilizacaoModuleService :  IInutilizacaoModuleService, ICrudService<InutilizacaoDto>, IHybridService<InutilizacaoDto>, IPesquisarAtivos, IAtualizar<InutilizacaoDto>, IPesquisarInativos, IAdicionar<InutilizacaoDto>
    {
        private readonly IInutilizacaoAppService _inutilizacaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public InutilizacaoModuleService(IInutilizacaoAppService inutilizacaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _inutilizacaoAppService = inutilizacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Adicionar
        /// </summary>
        /// <param name="dto">Dto para adicionar</param>
        /// <returns>A Dto adicionada</returns>
        [Permissao(SecurityAction.Demand, Modulo = 45, Direito = (int)DireitoAcessoInutilizacao.SalvarInutilizacao)]
        public async Task<InutilizacaoDto> AdicionarAsync(InutilizacaoDto dto)
        {
            // Saving demands the save right; the identity goes along so the record belongs to the
            // user's company.
            return await _inutilizacaoAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Inutilizar
        /// </summary>
        /// <param name="id">Id da inutilização</param>
        /// <returns>A inutilização</returns>
        [Permissao(SecurityAction.Demand, Modulo = 45, Direito = (int)DireitoAcessoInutilizacao.ConstultarInutilizacao)]
        public async Task<InutilizacaoDto> InutilizarAsync(string id)
        {
            // Inutilizar is synchronous in the application layer and is wrapped in a task; the
            // actual voiding only demands the consult right.
            return await Task.Factory.StartNew(() => _inutilizacaoAppService.Inutilizar(id, _usuarioIdentity));
        }

        /// <summary>
        /// Atualizar
        /// </summary>
        /// <param name="dto">Dto para adicionar</param>
        /// <returns>A Dto atualizada</returns>
        [Permissao(SecurityAction.Demand, Modulo = 45, Direito = (int)DireitoAcessoInutilizacao.AlterarInutilizacao)]
        public async Task<InutilizacaoDto> AtualizarAsync(InutilizacaoDto dto)
        {
            // The update demands its own alter right, separate from the save right used when
            // adding.
            return await _inutilizacaoAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Pesquisa um página de entity ativa
        /// </summary>
        /// <param name="informacao">Informação para filtragem</param>
        /// <param name="pagina">Página de informações desejada</param>
        /// <param name="tamanho">Quantidade de entidades retornadas</param>
        /// <returns>Uma página de entity ativa </returns>
        [Permissao(SecurityAction.Demand, Modulo = 45, Direito = (int)DireitoAcessoInutilizacao.ConstultarInutilizacao)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The cast assumes the injected application service also implements the company search
            // interface; if it does not, an InvalidCastException is thrown at run time.
            return await ((IPesquisaAtivosEmpresaAppService)_inutilizacaoAppService).PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Pesquisa um página de entity inativa
        /// </summary>
        /// <param name="informacao">Informação para filtragem</param>
        /// <param name="pagina">Página de informações desejada</param>
        /// <param name="tamanho">Quantidade de entidades retornadas</param>
        /// <returns>Uma página de entity inativa </returns>
        [Permissao(SecurityAction.Demand, Modulo = 45, Direito = (int)DireitoAcessoInutilizacao.ConstultarInutilizacao)]
        [ServiceKnownType(typeof(PaginaEntityDto))]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            // Same cast assumption as the active search, this time on the inactive search
            // interface.
            return await ((IPesquisaInativosEmpresaAppService)_inutilizacaoAppService).PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// ObterXmlInutilizacaoAssinado
        /// </summary>
        /// <param name="inutilizacaoId">Identificador da inutilização</param>
        /// <returns>Obtém o Xml da inutilização assinado</returns>
        [Permissao(SecurityAction.Demand, Modulo = 45, Direito = (int)DireitoAcessoInutilizacao.ConstultarInutilizacao)]
        public async Task<string> ObterXmlInutilizacaoAssinado(string inutilizacaoId)
        {
            // The signed XML is produced for one voiding record and scoped to the user's company.
            return await Task.Factory.StartNew(() => _inutilizacaoAppService.ObterXmlInutilizacaoAssinado(inutilizacaoId, _usuarioIdentity));
        }

        /// <summary>
        /// AtualizarSituacaoInutilizacao
        /// </summary>
        /// <param name="inutilizacaoId">Identificador da inutilizacao</param>
        /// <param name="xmlInutilizacao">Xml da inutilização</param>
        /// <returns>Dto da inutilização com as alterações na situacao</returns>
        [Permissao(SecurityAction.Demand, Modulo = 45, Direito = (int)DireitoAcessoInutilizacao.ConstultarInutilizacao)]
        public async Task<InutilizacaoDto> AtualizarSituacaoInutilizacao(string inutilizacaoId, string xmlInutilizacao)
        {
            // The caller sends back the processed XML so the stored situation of the voiding can
            // be updated from it.
            return await _inutilizacaoAppService.AtualizarSituacaoInutilizacao(inutilizacaoId, xmlInutilizacao, _usuarioIdentity);
        }

        /// <summary>
        /// Gerar o XML da inutilização assinado para uso na NFe
        /// </summary>
        /// <param name="historicoMovimentacaoDto">Dto da movimentação</param>
        /// <returns>O Xml da inutilização assinado</returns>
        public async Task<string> GerarXmlInutilizacaoAssinado(HistoricoDto historicoMovimentacaoDto)
        {
            // No Permissao attribute here; this one builds the signed XML from a movement history
            // entry instead of a voiding record.
            return await Task.Factory.StartNew(() => _inutilizacaoAppService.GerarXmlInutilizacaoAssinado(historicoMovimentacaoDto, _usuarioIdentity));
        }

        /// <summary>
        /// Atualizar a situação da inutilização no historico de movimentação
        /// </summary>
        /// <param name="movimentacaoReferencia">Referência da movimentação</param>
        /// <param name="xmlInutilizacao">Xml da inutilização</param>
        /// <returns>O Dto da movimentação com a situação da inutilização nova</returns>
        public async Task<MovimentacaoBaseDto> AtualizarSituacaoInutilizacaoMovimentacao(string movimentacaoReferencia, string xmlInutilizacao)
        {
            // Same as AtualizarSituacaoInutilizacao, but the new situation is written to the
            // movement and not to a voiding record.
            return await _inutilizacaoAppService.AtualizarSituacaoInutilizacaoMovimentacao(movimentacaoReferencia, xmlInutilizacao, _usuarioIdentity);
        }
    }
}
