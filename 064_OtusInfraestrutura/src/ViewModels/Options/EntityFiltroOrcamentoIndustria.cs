/*
 * Search option for industry quotations. The constructor fills a situation list from a fixed set
 * of six entries. Each search wraps the selected situation and the base class's Informacao text in
 * a PesquisaIndustriaDto inside a paged PesquisaDto. That query goes through the service channel
 * to IOrcamentoIndustriaModuleService.Pesquisar.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroOrcamentoIndustria : EntityOpcao, IEntityFiltroOrcamentoIndustria<OrcamentoIndustriaDto,IOrcamentoIndustriaModuleService>
    {
        public EntityFiltroOrcamentoIndustria(IWService service) : base(service)
        {
            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            // No positioning call follows, so the selection that ObterObjetoPesquisa reads is
            // whatever Adicionar leaves in place.
            OpcoesSituacao.Adicionar(Situacoes);
        }

        /// <summary>
        /// Plain auto-property that does not go through SetProperty, so replacing the list does not
        /// use the base class's property store.
        /// </summary>
        public Lista<SituacaoMovimentacao> OpcoesSituacao { get; set; }
        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes => new List<SituacaoMovimentacao>
        {
            new Aguardando(),
            new Aprovado(),
            new Expirado(),
            new Cancelado(),
            new Concluido(),
            new Todos()
        };

        public override string Descricao => string.Empty;

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            var dto = await _service.Canal<IOrcamentoIndustriaModuleService, Task<PaginaEntityDto>>(x => x.Pesquisar(pesquisa));

            return dto;
        }

        /// <summary>
        /// Pagina and Tamanho come straight from the arguments. For example, page 3 with 20 records
        /// per page sends Pagina 3 and Tamanho 20.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            return new PesquisaDto
            {
                Informacao = new PesquisaIndustriaDto
                {
                    Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado),
                    Informacao = Informacao,
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        private CodigoDescricaoDto ObterSituacao(SituacaoMovimentacao situacaoMovimentacao)
        {
            return new CodigoDescricaoDto
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao
            };
        }
    }
}
