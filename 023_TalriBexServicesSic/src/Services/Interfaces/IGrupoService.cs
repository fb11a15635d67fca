/*
 * Synchronously derives the group list from products, for later use in product mapping.
 */
using System.Collections.Generic;
using TalriBex.ServicesSic.Objects.Produtos;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IGrupoService
    {
        IEnumerable<Grupo> ObterListaGrupos(IEnumerable<Produto> produtos);
    }
}
