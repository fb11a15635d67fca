/*
 * Lists the non-weighable products for manual entry and sizes the panel that shows them. The
 * constructor fills the list, wires selection to the supplied callbacks and computes the
 * dimensions once. A scale factor of 1.3 applies when the enlarged interface is configured; a
 * missing setting anywhere leaves it at 1.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Infraestrutura.Models;

    public class ItensLancamentoManualViewModel: BindableBase, IDisposable
    {
        public ItensLancamentoManualViewModel(AutoatendimentoBalancaDto autoatendimentoBalanca, Action<ItemLancamentoManual> processarItemManual, Func<ItemLancamentoManual, bool> podeProcessarItemManual)
        {
            Lista = new Lista<ItemLancamentoManual>();
            // Only products not flagged as weighable are offered for manual entry.
            var itensLancamentoManualNaoPesavel = autoatendimentoBalanca.Itens.Where(x => !x.Produto.ProdutoServico.Produto.Pesavel);
            Lista.Adicionar(itensLancamentoManualNaoPesavel.Select(x => new ItemLancamentoManual(x)));
            // Selection runs the caller's action, gated by its predicate.
            SelecionarCommand = new DelegateCommand<ItemLancamentoManual>(processarItemManual, podeProcessarItemManual);
            AjustarTamanhoPainel();
        }

        public Lista<ItemLancamentoManual> Lista { get; protected set; }

        public int Width { get; protected set; }

        public int ItemHeight { get; protected set; }

        public int LarguraItem { get; protected set; }

        public double AlturaIconeItem { get; protected set; }

        public double AlturaLinhaItem { get; protected set; }

        public double FonteItem { get; protected set; }

        public ICommand SelecionarCommand { get; set; }

        private void AjustarTamanhoPainel()
        {
            // Any null in the settings chain falls back to the normal scale of 1.
            var tamanhoFonteItem = DadosSistema.ConfiguracaoDto?.AutoatendimentoRestaurante?.InterfaceAmpliadaAutoatendimento?.Valor ?? false ? 1.3 : 1d;

            ItemHeight = (int)(84 * tamanhoFonteItem);
            LarguraItem = (int)(102 * tamanhoFonteItem);
            AlturaIconeItem = 40 * tamanhoFonteItem;
            AlturaLinhaItem = 9 * tamanhoFonteItem;
            FonteItem = 10 * tamanhoFonteItem;

            // Integer division: a 900-pixel window at scale 1 gives (900 − 140) / 84 = 9 items.
            var itensPorPagina = (int)(System.Windows.Application.Current.MainWindow.ActualHeight - 140) / ItemHeight;
            // More items than fit selects the wider panel, so 10 items against 9 slots gives 160,
            // or 208 at scale 1.3.
            Width = (int)((Lista.Numero > itensPorPagina ? 160 : 104) * tamanhoFonteItem);
        }

        /// <summary>
        /// Releases the item list.
        /// </summary>
        public void Dispose()
        {
            Lista.Dispose();
        }
    }
}
