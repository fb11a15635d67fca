/*
 * Derives state tax entries from stock rows the caller supplies. It builds a fresh
 * TributacaoEstadualLista on each call, with no database access or caching.
 */
using System.Collections.Generic;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class TributacaoEstadualService : ITributacaoEstadualService
    {
        public IEnumerable<TributacaoEstadual> ObterListaDeTributacoesEstaduais(IEnumerable<TEstoque> estoques)
        {
            var lista = new TributacaoEstadualLista(estoques);
            return lista.TributacoesEstaduais;
        }
    }
}
