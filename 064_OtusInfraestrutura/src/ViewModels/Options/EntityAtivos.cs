/*
 * Offers the plain "Ativos" search: the inherited search text, the page number and
 * RegistrosPorPagina go straight to TService.PesquisarAtivosAsync, with no filter state and no
 * PesquisaDto wrapper.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    using System.Threading.Tasks;

    public class EntityAtivos<TDto, TService> : EntityOpcao, IEntityAtivos<TDto, TService>
        where TDto : class
        where TService : IPesquisarAtivos
    {
        public EntityAtivos(IWService service)
            : base(service)
        {
        }

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async x => await x.PesquisarAtivosAsync(Informacao, pagina, RegistrosPorPagina));
        }

        public override string Descricao => "Ativos";
    }
}
