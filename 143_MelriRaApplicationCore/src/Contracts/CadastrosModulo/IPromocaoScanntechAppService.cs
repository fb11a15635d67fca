/*
 * Declares the service contract for PromocaoScanntechDto records. It has the same add, update,
 * search and refresh contracts as ordinary promotions. It adds lookup of one promotion, retrieval
 * and removal of the whole set, and reports on sold items and synchronized movements over a date
 * range.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPromocaoScanntechAppService : IAdicionarEmpresaAppService<PromocaoScanntechDto>,
        IAtualizarEmpresaAppService<PromocaoScanntechDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService, IReferenciaAtualizarEmpresaAppService<PromocaoScanntechDto>
    {
        PromocaoScanntechDto ObterPromocaoScanntech(string promocaoReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a bare Task, so callers get no data back from it, only completion or failure.
        /// </summary>
        Task ObterPromocoesScanntech(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The two item reports share the date range and the consolidado flag. The first narrows by
        /// promotion id, the second by product reference.
        /// </summary>
        IEnumerable<ItemPromocaoScanntechRelatorioDto> ObterItensVendidosComPromocaoScanntech(DateTime dataInicial, DateTime dataFinal, bool consolidado, string idPromocaoScanntech, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ItemPromocaoScanntechRelatorioDto> ObterItensVendidosComPromocaoScanntechPorProduto(DateTime dataInicial,DateTime dataFinal,bool consolidado,string produtoServicoReferencia,IUsuarioIdentity usuarioIdentity);
        IEnumerable<PromocaoScanntechRelatorioDto> ObterMovimentacoesSincronizadas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes no identity or filter at all.
        /// </summary>
        Task RemoverPromocoesScanntech();
    }
}
