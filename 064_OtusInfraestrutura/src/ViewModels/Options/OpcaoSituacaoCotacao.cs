/*
 * Paged option bound to one cotação situation given at construction: its label is that situation's
 * Descricao, and each search passes its Codigo, with the text, page and page size, to
 * ICotacaoModuleService.PesquisarPorSituacaoAsync.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao;

namespace Otus.Infraestrutura.ViewModels.Options{
	public class OpcaoSituacaoCotacao : EntityOpcao
	{
		private readonly SituacaoCotacao _situacao;

		public OpcaoSituacaoCotacao(IWService service, SituacaoCotacao situacao) : base(service)
		{
			_situacao = situacao;
		}

		public override string Descricao => _situacao.Descricao;

		protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
		{
			var teste = await _service.Canal<ICotacaoModuleService, Task<PaginaEntityDto>>(x => x.PesquisarPorSituacaoAsync(Informacao, _situacao.Codigo, pagina, RegistrosPorPagina));
			return teste;
		}
	}
}
