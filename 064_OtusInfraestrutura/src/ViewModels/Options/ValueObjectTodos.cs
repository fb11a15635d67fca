using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class ValueObjectTodos<TService> : OpcaoPaginacao, IValueObjectTodos<TService> where TService : class, IValueObjectService, new()
    {
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            // A new TService is created for each search and given the search text, the page and
            // RegistrosPorPagina.
            return await new TService().PesquisarAsync(Informacao, pagina, RegistrosPorPagina);
        }

        public override string Descricao => "todos";
    }
}
