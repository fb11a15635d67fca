using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroOrdemProducao : EntityOpcao,
            IEntityFiltroOrdemProducao<OrdemProducaoDto, IOrdemProducaoModuleService>
    {
        public EntityFiltroOrdemProducao(IWService service) : base(service)
        {
            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
            OpcoesSituacao.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// A computed property: each read returns a new list of new situation objects. The
        /// constructor reads it only once.
        /// </summary>
        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes => new List<SituacaoMovimentacao>
        {
            new Todos(), new Aguardando(), new Iniciado(), new Inutilizado(), new Concluido()
        };

        public Lista<SituacaoMovimentacao> OpcoesSituacao { get; set; }

        public override string Descricao => string.Empty;

        /// <summary>
        /// Page defaults to 1. The situation and text selected at the moment of the call define the
        /// query, so changing them requires a new search to take effect.
        /// </summary>
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisa = new PesquisaDto
            {
                Pagina = pagina,

                Tamanho = RegistrosPorPagina,

                Informacao = new PesquisaIndustriaDto { Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado), Informacao = Informacao }

            };

            return await _service
                    .Canal<IOrdemProducaoModuleService, Task<PaginaEntityDto>>(x => x.Pesquisar(pesquisa));
        }

        /// <summary>
        /// Only Codigo and Descricao travel to the server; any other state of the situation object
        /// is dropped.
        /// </summary>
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
