/*
 * Saves a price change form by finding its items tab and sending each item's price to the product
 * and service module through the injected channel. Persistir runs that step first and then returns
 * a new, empty filter DTO as the result. If the form has no items tab yet, nothing is sent.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class AlteracaoPrecoFichaAtualizarViewModel : FichaBasePersistir<FiltroAlteracaoDto, AlteracaoPrecoViewModel>
    {
        private readonly IWService _service;

        public AlteracaoPrecoFichaAtualizarViewModel(IWService service)
            : base(string.Empty)
        {
            _service = service;
        }

        /// <summary>
        /// The prices are sent before the returned task is built. The result is a fresh
        /// FiltroAlteracaoDto, not the form's own DTO.
        /// </summary>
        protected override async Task<FiltroAlteracaoDto> Persistir(IFormularioEntity formulario)
        {
            PersistirLista(formulario);
            var task = Task<FiltroAlteracaoDto>.Factory.StartNew(() => new FiltroAlteracaoDto());
            return await task;
        }

        private void PersistirLista(IFormulario formulario)
        {
            // The form must be an AlteracaoPrecoFormulario or the cast throws. The items tab only
            // exists after a price calculation has run its callback.
            var itensViewModel = ((AlteracaoPrecoFormulario)formulario).Abas.FirstOrDefault(x => x.Is<AlteracaoPrecoItensAbaViewModel>())?.ViewModel as AlteracaoPrecoItensViewModel;
            if (itensViewModel.IsNull())
                return;

            // Only the Preco of each entry in the items view model's Dto is sent.
            _service.Canal<IProdutoServicoModuleService>(x => x.AtualizarPrecosAsync(itensViewModel.Dto.Select(i => i.Preco)));
        }
    }
}
