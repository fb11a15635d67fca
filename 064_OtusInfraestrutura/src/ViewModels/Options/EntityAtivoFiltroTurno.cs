/*
 * A search option labelled "Ativos" for shift records. The constructor fills a bindable list of
 * shift situations with the value pairs taken from the SituacaoTurno enum. Each search sends the
 * base class's query object for the requested page through the service channel to the TService
 * shift module.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityAtivoFiltroTurno<TDto,TService> : EntityOpcao, IEntityAtivoFiltroTurno<TDto,TService> where TService : ITurnoModuleService where TDto : class
    {
        public EntityAtivoFiltroTurno(IWService service) : base(service)
        {
            Situacoes = new Lista<KeyValuePair<string, SituacaoTurno>>();
            Situacoes.Adicionar(HelperEnum.ObterParDeValores<SituacaoTurno>());
            // This is called after Adicionar, because positioning works on the items that are
            // already in the list.
            Situacoes.PosicionarNoUltimo();
        }

        public Lista<KeyValuePair<string, SituacaoTurno>> Situacoes
        {
            get => GetProperty(() => Situacoes);
            set => SetProperty(() => Situacoes, value);
        }

        public override string Descricao => "Ativos";

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            // The page number and RegistrosPorPagina go into the base class's query builder. The
            // page DTO that the service returns is handed back unchanged as IPaginaDto.
            var dto = await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAsync(ObterObjetoPesquisa(pagina, RegistrosPorPagina)));
            return dto;
        }
    }
}
