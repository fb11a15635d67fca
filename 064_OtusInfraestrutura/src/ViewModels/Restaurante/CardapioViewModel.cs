/*
 * Builds the display model for one menu: its upper-cased description, an optional photo from the
 * stored image, and item view models for its active products in menu order.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class CardapioViewModel : BindableBase
    {
        public CardapioViewModel(Cardapio cardapio)
        {
            Descricao = cardapio.Descricao.ToUpper();
            // If there is no image, Foto stays null; the null-conditional chain skips decoding
            // instead of failing.
            Foto = cardapio.Imagem?.Decompress()?.ToBitmapSource();

            ItensCardapio = new Lista<ItemCardapioViewModel>();
            // Items with inactive products are dropped and the rest are sorted by Ordem. Each item
            // gets the menu's printer and the menu's original, not upper-cased, description.
            ItensCardapio.Adicionar(cardapio.ItensCardapio.Where(x => x.ProdutoServicoEmpresa.ProdutoServico.Ativo).OrderBy(a => a.Ordem).Select(item => new ItemCardapioViewModel(item, cardapio.Impressora, cardapio.Descricao)).ToList());
            ItensCardapio.PosicionarNoPrimeiro();
        }

        public Lista<ItemCardapioViewModel> ItensCardapio { get; set; }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // Raising VerticalAlignment here keeps the alignment binding in step with the text.
            set { SetProperty(() => Descricao, value, () => RaisePropertyChanged(() => VerticalAlignment)); }
        }

        /// <summary>
        /// A 41-character description gives "Top"; one of 40 characters, or a null one, gives
        /// "Center".
        /// </summary>
        public string VerticalAlignment => Descricao.IsNotNull() && Descricao.Length > 40 ? "Top" : "Center";

        public BitmapSource Foto
        {
            get { return GetProperty(() => Foto); }
            set { SetProperty(() => Foto, value); }
        }
    }
}
