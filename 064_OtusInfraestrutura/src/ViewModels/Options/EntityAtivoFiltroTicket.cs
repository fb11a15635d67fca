/*
 * Builds the "ativos" ticket search option with two filters, ticket type and search situation. The
 * constructor fills each filter from the short descriptions of its enum. ExecutarPesquisa reads
 * both current selections, together with the inherited search text and paging, into a
 * PesquisaGerenciadorTicketDto for TService.PesquisarAsync.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    using MelriRa.Application.Main.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class EntityAtivoFiltroTicket<TDto, TService> : EntityOpcao, IEntityAtivosFiltroTicket<TDto, TService>
        where TDto : class
        where TService : ITicketModuleService
    {
        public Lista<KeyValuePair<string, TipoTicket>> Tipos { get; protected set; }
        public Lista<KeyValuePair<string, SituacaoPesquisaTicket>> Situacoes { get; protected set; }

        public EntityAtivoFiltroTicket(IWService service)
            : base(service)
        {
            Tipos = new Lista<KeyValuePair<string, TipoTicket>>();

            foreach (var item in HelperEnum.ObterParDeValoresDescricaoCurta<TipoTicket>())
            {
                Tipos.Adicionar(item);
            }

            // The type filter starts on the pair whose value casts to 0, not on whichever pair the
            // helper returned first.
            Tipos.Posicionar(x => (int)x.Value == 0);

            Situacoes = new Lista<KeyValuePair<string, SituacaoPesquisaTicket>>();

            foreach (var item in HelperEnum.ObterParDeValoresDescricaoCurta<SituacaoPesquisaTicket>())
            {
                Situacoes.Adicionar(item);
            }

            // The situation filter starts on SituacaoPesquisaTicket.Ativos rather than on the
            // first pair added.
            Situacoes.Posicionar(x => (int)x.Value == (int)SituacaoPesquisaTicket.Ativos);
        }

        public override string Descricao => "ativos";

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var objetoPesquisa = new PesquisaDto()
            {
                Informacao = new PesquisaGerenciadorTicketDto()
                {
                    TipoTicket = (TipoTicket)Tipos.ItemSelecionado.Value,
                    SituacaoCodigo = (int)Situacoes.ItemSelecionado.Value,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };

            // The request runs through _service.Canal on TService, and the returned
            // PaginaEntityDto is handed back as IPaginaDto.
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAsync(objetoPesquisa));
        }
    }
}
