/*
 * Extends IMovimentacaoAppService with members for IMovimentacaoEntradaAppService. It re-lists the
 * two reference interfaces, which IMovimentacaoAppService already brings, so they add no members.
 * It adds stock conference, XML download confirmation, duplication, DANFE printing, purchase
 * suggestion, situation change and lookups by id. Most members are Task-returning and take an
 * IUsuarioIdentity. The id lookups take none.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IMovimentacaoEntradaAppService : IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        /// <summary>
        /// Takes the same kind of input as the base ObterMovimentacoesConferenciaEstoque, minus
        /// departamentoVendaReferencia and in a different parameter order. It returns one
        /// MovimentacaoDto instead of a sequence of strings.
        /// </summary>
        Task<MovimentacaoDto> ObterMovimentacaoConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, string cfopReferencia, IUsuarioIdentity usuario, TipoPrecoTransferencia tipoPrecoTransferencia, TipoMovimentacao tipoMovimentacao);
        /// <summary>
        /// Synchronous, unlike the other members here, and returns a string for the given
        /// chaveAcesso.
        /// </summary>
        string ConfirmarOperacaoDownloadXml(string chaveAcesso, IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoBaseDto> DuplicarMovimentacao(string idMovimentacao, TipoMovimentacao tipoMovimentacaoDestino, IUsuarioIdentity usuarioIdentity);
        Task<ImpressaoDFeDto> ObterDanfeParaImpressao(string id, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes a DateTime range, three int values, four string references and a
        /// CodigoDescricaoDto, and returns a sequence of SugestaoCompraDto.
        /// </summary>
        Task<IEnumerable<SugestaoCompraDto>> ObterSugestaoCompra(DateTime dataInicial, DateTime dataFinal, int estoqueSeguranca, int frequenciaSugestao, int diasFrete, string produtoReferencia, string marcaReferencia, string subGrupoReferencia, string localizacaoReferencia, CodigoDescricaoDto mostrarProdutos, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// This member and the next two take only an idMovimentacao and no IUsuarioIdentity.
        /// </summary>
        Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao);
        Task<MovimentacaoDto> ObterMovimentacao(string idMovimentacao);
        Task<MovimentacaoBaseDto> ObterMovimentacaoBase(string idMovimentacao);
        Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
