/*
 * Declares the composition contract over ComposicaoMontagemDto, reusing the company-scoped update,
 * active search and reference-update contracts, with no add or inactive search contract. The extra
 * members read history and used components over a date range and recompute cost for every
 * composition at once.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.EntradasModulo
{
    public interface IComposicaoAppService :
        IAtualizarEmpresaAppService<ComposicaoMontagemDto>,
        IPesquisaAtivosEmpresaAppService,
        IReferenciaAtualizarEmpresaAppService<ComposicaoMontagemDto>
    {
        Task<HistoricoMontagemDesmontagemComposicaoDto> ObterMontagensDesmontagens(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia);
        /// <summary>
        /// Unlike ObterMontagensDesmontagens, this takes no produtoServicoEmpresaReferencia, so it
        /// is filtered by the date range alone.
        /// </summary>
        Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesUtilizadosPorPeriodo(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// Takes only the user identity, with no filter, and returns a FormacaoPrecovendaDto.
        /// </summary>
        Task<FormacaoPrecovendaDto> AtualizarPrecoCustoTodasComposicao(IUsuarioIdentity usuarioIdentity);
    }
}
