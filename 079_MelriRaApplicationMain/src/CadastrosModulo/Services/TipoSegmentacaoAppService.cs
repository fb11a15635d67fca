/*
 * Provides CRUD for segmentation types through the generic base, which receives the read and write
 * repositories and uses the three overridden conversion hooks. Two queries keyed by a segmentation
 * type reference are added on top. One asks a domain service for extra information and projects it
 * on a thread-pool task. The other finds the people linked to the segmentation, then loads their
 * movements within an emission date range and projects them as movement history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposSegmentacao;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	public class TipoSegmentacaoAppService : CrudAppService<TipoSegmentacao, TipoSegmentacaoDto>, ITipoSegmentacaoAppService
	{
		/// <summary>
		/// Used only by ObterOutrasInformacoes. The person and movement repositories serve the
		/// history query instead.
		/// </summary>
		private readonly IOutrasInformacoesTipoSegmentacaoService _outrasInformacoesTipoSegmentacaoService;
		private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
		private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

		public TipoSegmentacaoAppService(IRepositoryRead<TipoSegmentacao> tipoSegmentacaoRepositoryRead, IRepositoryWrite<TipoSegmentacao> tipoSegmentacaoRepositoryWrite, IOutrasInformacoesTipoSegmentacaoService outrasInformacoesTipoSegmentacaoService, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead)
			: base(tipoSegmentacaoRepositoryRead, tipoSegmentacaoRepositoryWrite)
		{
			_outrasInformacoesTipoSegmentacaoService = outrasInformacoesTipoSegmentacaoService;
			_movimentacaoRepositoryRead = movimentacaoRepositoryRead;
			_pessoaRepositoryRead = pessoaRepositoryRead;
		}

		protected override TipoSegmentacao Morfar(TipoSegmentacaoDto dto)
		{
			return TipoSegmentacaoProjection.Morfar(dto);
		}

		protected override TipoSegmentacaoDto Projetar(TipoSegmentacao objeto)
		{
			return TipoSegmentacaoProjection.ProjectedAsDto(objeto);
		}

		protected override IEnumerable<TipoSegmentacaoDto> Projetar(IEnumerable<TipoSegmentacao> lista)
		{
			return TipoSegmentacaoProjection.ProjectedAsCollectionDto(lista);
		}

    	public Task<TipoSegmentacaoOutrasInformacoesDto> ObterOutrasInformacoes(string tipoSegmentacaoReferencia)
    	{
    		// The domain service call and the projection both run inside Task.Run and are not
    		// awaited here. Any exception they throw surfaces only when the caller awaits the
    		// returned task.
    		return Task.Run(() =>TipoSegmentacaoOutrasInformacoesProjection.ProjectedAsDto(_outrasInformacoesTipoSegmentacaoService.ObterOutrasInformacoes(tipoSegmentacaoReferencia)));
    	}

    	public async Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoTipoSegmentacao(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal)
    	{
    		// The people lookup is synchronous and runs before the asynchronous movement query.
    		var pessoaSpecification = PessoaSpecifications.PorSegmentacao(tipoSegmentacaoReferencia);
    		var pessoas = _pessoaRepositoryRead.Find(pessoaSpecification);
    		// A movement must pass the emission-date filter and belong to one of the found people.
    		// For example, if two people carry the reference, only those two people's movements in
    		// the window are returned. If nobody does, the Id list given to the specification is
    		// empty.
    		var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorPessoas(MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal), pessoas.Select(x => x.Id)));
    		return movimentacoes.ProjectedAsCollectionHistoricoMovimentacaoPessoaDto();
    	}
    }
}
