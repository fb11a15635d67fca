/*
 * Declares the async service contract over MovimentacaoBaseDto that IMovimentacaoEntradaAppService
 * and IMovimentacaoSaidaAppService extend. It inherits IReferenciaEmpresaAppService and
 * IReferenciaAtualizarEmpresaAppService for that DTO, then adds paged searches, import, history,
 * item and stock-conference members. Every added member takes an IUsuarioIdentity, so callers
 * supply the acting user on each call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IMovimentacaoAppService : IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        Task<PaginaEntityDto> PesquisarMovimentacaoAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        Task<PaginaEntityDto> PesquisarAvancadaMovimentacaoAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the target dto and an array of movement ids and returns a MovimentacaoDto. The
        /// importacaoParcial flag lets one call cover both the full and the partial case.
        /// </summary>
        Task<MovimentacaoDto> ImportarMovimentacoesParaDto(MovimentacaoDto dto, string[] idsMovimentacoes, IUsuarioIdentity usuarioIdentity, bool importacaoParcial);
        Task<MovimentacaoBaseDto> AdicionarHistorico(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity);
        Task<ItemDto> CriarItemMovimentacao(ItemDto itemDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Each produto pairs a string with an EstoqueDto in a Tuple. The result is a sequence of
        /// strings, not DTOs.
        /// </summary>
        Task<IEnumerable<string>> ObterMovimentacoesConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, string cfopReferencia, TipoPrecoTransferencia tipoPrecoTransferencia, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity, TipoMovimentacao tipoMovimentacao);
    }
}
