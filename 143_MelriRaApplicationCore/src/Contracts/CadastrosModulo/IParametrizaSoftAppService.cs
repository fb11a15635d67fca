/*
 * Declares a standalone contract that inherits no other service interface. It covers
 * ProdutoServicoEmpresaDto lookups by barcode or by NCM and CEST, token saving, bulk update of
 * consulted products and reading the consultation log. All members but SalvarToken return a Task;
 * SalvarToken is synchronous and void.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using ProdutoServicoEmpresaDto = MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto;
using ConsultaProdutoDto = MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto.ConsultaProdutoDto;
using System;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IParametrizaSoftAppService
    {
        Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarras(string codigoBarras, IUsuarioIdentity usuarioIdentity);
        Task<ProdutoServicoEmpresaDto> ObterRegraPorNcmECest(string ncm, string cest, IUsuarioIdentity usuarioIdentity);
        void SalvarToken(string token, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoDto> listaProdutosParaAtualizar, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Unlike the other members, this query takes no user identity.
        /// </summary>
        Task<IEnumerable<ConsultaProdutoDto>> ObterConsultaProdutoLog(DateTime dataInicial, DateTime dataFinal,
            string produtoServicoEmpresaReferencia);
    }
}
