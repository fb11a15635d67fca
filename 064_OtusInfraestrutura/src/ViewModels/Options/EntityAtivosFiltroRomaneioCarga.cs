/*
 * Builds the "ativos" search option for an IRomaneioCargaModuleService, filtered by movement
 * situation. The constructor fills Situacoes with four SituacaoMovimentacao objects.
 * ExecutarPesquisa sends the selected object's Codigo, the inherited search text and the paging
 * values to TService.PesquisarAsync.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    using MelriRa.Application.Main.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Threading.Tasks;

    public class EntityAtivosFiltroRomaneioCarga<TDto, TService> : EntityOpcao, IEntityAtivosFiltroRomaneioCarga<TDto, TService>
        where TDto : class
        where TService : IRomaneioCargaModuleService
    {
        public Lista<SituacaoMovimentacao> Situacoes { get; protected set; }

        public EntityAtivosFiltroRomaneioCarga(IWService service)
            : base(service)
        {
            Situacoes = new Lista<SituacaoMovimentacao>();
            Situacoes.Adicionar(new Todos());
            Situacoes.Adicionar(new Aguardando());
            Situacoes.Adicionar(new Cancelado());
            Situacoes.Adicionar(new Concluido());
            Situacoes.PosicionarNoPrimeiro();
        }

        public override string Descricao => "ativos";

        /// <summary>
        /// Situacoes.ItemSelecionado is read when the search runs, so a changed situation applies
        /// to the next page request; only its Codigo is sent.
        /// </summary>
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var objetoPesquisa = new PesquisaDto()
            {
                Informacao = new PesquisaRomaneioCargaDto()
                {
                    SituacaoCodigo = Situacoes.ItemSelecionado.Codigo,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };

            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAsync(objetoPesquisa));
        }
    }
}
