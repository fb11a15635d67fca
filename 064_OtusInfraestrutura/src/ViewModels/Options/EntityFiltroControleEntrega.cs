/*
 * Drives a paged search filtered by delivery-control situation and free text. The constructor
 * loads Situacoes from SituacoesControleEntrega.Dados. Each ExecutarPesquisa builds a
 * PesquisaControleEntregaDto from the selected situation and the inherited Informacao, wraps it in
 * a PesquisaDto with the page and size, and awaits PesquisarAsync on TService.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesControleEntrega;
using Otus.Infraestrutura.ViewModels;
using System.Linq.Expressions;
using Mvvm = MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroControleEntrega<TDto, TService> : Options.EntityOpcao,
        IEntityFiltroControleEntrega<TDto, TService>
        where TDto : class
        where TService : IControleEntregaModuleService
    {
        public EntityFiltroControleEntrega(IWService service) : base(service)
        {
            // The selectable situations come from the static SituacoesControleEntrega.Dados set.
            Situacoes = new Mvvm.Lista<SituacaoControleEntrega>();
            Situacoes.Adicionar(SituacoesControleEntrega.Dados);
        }

        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }

        public Mvvm.Lista<SituacaoControleEntrega> Situacoes
        {
            get { return GetProperty(() => Situacoes); }
            set { SetProperty(() => Situacoes, value); }
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // TService is constrained to IControleEntregaModuleService, which is what lets the
            // lambda call PesquisarAsync.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAsync(pesquisa));
        }

        /// <summary>
        /// Reads Situacoes.ItemSelecionado, so a situation must be selected before searching. Only
        /// its Codigo and Descricao are sent, together with the inherited Informacao text.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            var informacao = new PesquisaControleEntregaDto();
            informacao.Situacao = new CodigoDescricaoDto { Codigo = Situacoes.ItemSelecionado.Codigo, Descricao = Situacoes.ItemSelecionado.Descricao };
            informacao.Informacao = Informacao;

            return new PesquisaDto
            {
                Informacao = informacao,
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }
    }
}
