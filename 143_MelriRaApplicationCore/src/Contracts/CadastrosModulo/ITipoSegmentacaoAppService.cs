/*
 * Declares the contract for TipoSegmentacaoDto. It combines the generic CRUD, add, update and
 * active and inactive search contracts with two asynchronous lookups keyed by a reference string.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ITipoSegmentacaoAppService :
        ICrudAppService<TipoSegmentacaoDto>,
        IAdicionarAppService<TipoSegmentacaoDto>,
        IAtualizarAppService<TipoSegmentacaoDto>,
        IPesquisaAtivosAppService,
        IPesquisaInativosAppService
    {
        Task<TipoSegmentacaoOutrasInformacoesDto> ObterOutrasInformacoes(string tipoSegmentacaoReferencia);
        /// <summary>
        /// Filters by the reference and by the dataInicial to dataFinal range, and returns
        /// HistoricoMovimentacaoPessoaDto items.
        /// </summary>
        Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoTipoSegmentacao(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal);
    }
}
