/*
 * Declares the contract for ControleEntregaDto records on top of inherited company-scoped add and
 * update contracts. It adds history entries and delivery registrations, paged search, a check
 * against other delivery controls, and period or product listings. AdicionarHistorico and
 * AdicionarRegistroEntrega are synchronous, and both return the whole ControleEntregaDto rather
 * than the item that was added.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IControleEntregaAppService: IAdicionarEmpresaAppService<ControleEntregaDto>, IAtualizarEmpresaAppService<ControleEntregaDto>
    {
        ControleEntregaDto AdicionarHistorico(ControleEntregaHistoricoDto dto, IUsuarioIdentity usuarioIdentity);
        ControleEntregaDto AdicionarRegistroEntrega(RegistroEntregaDto dto, IUsuarioIdentity usuarioIdentity);

        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes a movimentacao id string and yields text through Task&lt;string&gt; instead of a
        /// boolean.
        /// </summary>
        Task<string> VerificarMovimentacaoEmOutroControleDeEntrega(string movimentacaoId, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ControleEntregaDto> ObterControlesEntregaPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ControleEntregaPorProdutoDto> ObterControlesEntregaPorProduto(DateTime dataInicial, DateTime dataFinal, string produtoEmpresaReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
