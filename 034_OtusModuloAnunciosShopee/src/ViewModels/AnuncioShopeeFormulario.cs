/*
 * Builds the Shopee listing form from one shared AnuncioDto. The form has five tabs: main,
 * category, delivery, images and wholesale. A sixth tab, for variations, is present only while the
 * product has a grid. Whenever the variations tab exists, the wholesale view model is linked to
 * the variations view model, and it is unlinked when that tab goes. The form listens to the main
 * view model's product-change event to add or drop the variations tab at runtime, and it stops
 * listening in Dispose.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Linq;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeFormulario : FormularioEntity<AnuncioDto>
{
    private readonly AnuncioShopeeViewModel AnuncioShopeeViewModel;
    private readonly AnuncioShopeeAtacadoViewModel AnuncioShopeeAtacadoViewModel;
    /// <summary>
    /// Not readonly because it is created when the variations tab appears and set back to null when
    /// the tab is removed.
    /// </summary>
    private AnuncioShopeeVariacaoViewModel AnuncioShopeeVariacaoViewModel;

    public AnuncioShopeeFormulario(AnuncioDto dto) : base(dto)
    {
        AnuncioShopeeViewModel = new(Dto);
        AnuncioShopeeAtacadoViewModel = new(Dto, AnuncioShopeeViewModel);

        AnuncioShopeeViewModel.AlterouProdutoEvent += AlterouProdutoEvent;

        AdicionarProjetarAbas(
        [
            new AnuncioShopeeAbaViewModel(AnuncioShopeeViewModel),
            new AnuncioShopeeCategoriaAbaViewModel(new AnuncioShopeeCategoriaViewModel(Dto)),
            new AnuncioShopeeEntregaAbaViewModel(new AnuncioShopeeEntregaViewModel(Dto)),
            new AnuncioShopeeImagensAbaViewModel(new AnuncioShopeeImagensViewModel(Dto)),
            new AnuncioShopeeAtacadoAbaViewModel(AnuncioShopeeAtacadoViewModel),
        ]);

        // PossuiGrade only sets the starting layout; later product changes go through
        // AlterouProdutoEvent.
        if (Dto.PossuiGrade)
        {
            AnuncioShopeeVariacaoViewModel = new(Dto, AnuncioShopeeViewModel);

            AdicionarProjetarAbas(
            [
                new AnuncioShopeeVariacaoAbaViewModel(AnuncioShopeeVariacaoViewModel),
            ]);

            AnuncioShopeeAtacadoViewModel.VincularVariacao(AnuncioShopeeVariacaoViewModel);
        }
    }

    public void AlterouProdutoEvent(object sender, EstoqueDto estoque)
    {
        // A grid stock adds the variations tab once; the Abas check stops repeated events from
        // adding a second copy.
        if (estoque.IsExactlyObject<EstoqueGradeDto>())
        {
            if (!Abas.Any(x => x.Is<AnuncioShopeeVariacaoAbaViewModel>()))
            {
                AnuncioShopeeVariacaoViewModel = new(Dto, AnuncioShopeeViewModel);

                AdicionarProjetarAbas(
                [
                    new AnuncioShopeeVariacaoAbaViewModel(AnuncioShopeeVariacaoViewModel),
                ]);

                AnuncioShopeeAtacadoViewModel.VincularVariacao(AnuncioShopeeVariacaoViewModel);
            }
        }
        else
        {
            // Any other stock removes the tab if it is there: take it out of Abas, unlink
            // wholesale, then dispose the tab and clear the field. If there is no tab, the event
            // does nothing.
            var abaVariacao = Abas.FirstOrDefault(x => x.Is<AnuncioShopeeVariacaoAbaViewModel>());
            if (abaVariacao is null) return;

            RemoverAba(abaVariacao);

            AnuncioShopeeAtacadoViewModel.DesvincularVariacao();

            abaVariacao.Dispose();
            AnuncioShopeeVariacaoViewModel = null;
        }
    }

    public override void Dispose()
    {
        // Detaching the handler stops the main view model's event from holding a reference to this
        // form after disposal.
        AnuncioShopeeViewModel.AlterouProdutoEvent -= AlterouProdutoEvent;
        base.Dispose();
    }
}
