/*
 * Backs a search filter for disassembly production orders. The constructor loads five movement
 * situations into a selectable list. ExecutarPesquisa combines the current selection with the
 * inherited free-text Informacao and page size into a PesquisaDto. It sends that through the
 * service channel to IOrdemDesmontagemModuleService.Pesquisar and returns the resulting page as
 * IPaginaDto.
 */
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
    public class EntityFiltroOrdemDesmontagem : EntityOpcao,
            IEntityFiltroOrdemDesmontagem<OrdemProducaoDesmontagemDto, IOrdemDesmontagemModuleService>
    {
        public EntityFiltroOrdemDesmontagem(IWService service) : base(service)
        {
            // The list is filled once, here. Situacoes builds fresh instances on every read, so
            // objects obtained from it later are not the ones held by OpcoesSituacao.
            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
            OpcoesSituacao.PosicionarNoPrimeiro();
        }

        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes => new List<SituacaoMovimentacao>
        {
            new Todos(), new Aguardando(), new Iniciado(), new Inutilizado(), new Concluido()
        };

        public Lista<SituacaoMovimentacao> OpcoesSituacao { get; set; }

        public override string Descricao => string.Empty;

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisa = new PesquisaDto
            {
                Pagina = pagina,

                Tamanho = RegistrosPorPagina,

                Informacao = new PesquisaIndustriaDto { Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado), Informacao = Informacao }
            };

            return await _service
                    .Canal<IOrdemDesmontagemModuleService, Task<PaginaEntityDto>>(x => x.Pesquisar(pesquisa));
        }

        /// <summary>
        /// Copies only Codigo and Descricao, so the request carries a plain code/description pair
        /// instead of the situation model object.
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
