/*
 * Searches value objects asynchronously by a text term and returns one page as a
 * PaginaValueObjectDto.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IValueObjectService
    {
        Task<PaginaValueObjectDto> PesquisarAsync(string informacao, Int16 pagina, Int16 tamanho);
    }
}
