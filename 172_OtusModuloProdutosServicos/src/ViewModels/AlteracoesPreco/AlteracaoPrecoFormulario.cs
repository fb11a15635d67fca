/*
 * Builds the price change form from a filter DTO. It opens with the main tab and passes
 * CriarAbaItens down as the callback that the type combo's calculation calls with its results.
 * Each result replaces the items tab and moves focus to it.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class AlteracaoPrecoFormulario : FormularioEntity<FiltroAlteracaoDto>
    {
        public AlteracaoPrecoFormulario(FiltroAlteracaoDto dto, IWService service) : base(dto)
        {
            AdicionarProjetarAbas(new AlteracaoPrecoAbaViewModel(new AlteracaoPrecoViewModel(Dto, service, CriarAbaItens)));
        }

        /// <summary>
        /// The existing items tab is removed first, so repeated calculations keep a single items
        /// tab showing the latest results.
        /// </summary>
        private void CriarAbaItens(ItensViewModel itensViewModel)
        {
            RemoverAba(Abas.FirstOrDefault(x => x.Is<AlteracaoPrecoItensAbaViewModel>()));
            AdicionarAba(new AlteracaoPrecoItensAbaViewModel(new AlteracaoPrecoItensViewModel(itensViewModel)));
            PosicionarNaUltimaAba();
        }
    }
}
