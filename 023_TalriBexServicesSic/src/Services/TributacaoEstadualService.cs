/*
 * Passes the given products to a new TributacaoEstadualLista and returns its TributacoesEstaduais,
 * adding no filtering or caching of its own.
 */
using System.Collections.Generic;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class TributacaoEstadualService : ITributacaoEstadualService
	{
		public IEnumerable<TributacaoEstadual> ObterListaDeTributacoesEstaduais(IEnumerable<Produto> estoques)
		{
			var listaTributacaoEstadual = new TributacaoEstadualLista(estoques);

			var tributacoesEstaduais = listaTributacaoEstadual.TributacoesEstaduais;
			return tributacoesEstaduais;
		}
	}
}
