/*
 * Wraps a self-service scale item for display, copying its photo, upper-cased name and current
 * sale price from the DTO once at construction. The original product DTO and its substitute are
 * kept read-only for saving and pricing.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using System.Windows.Media.Imaging;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class ItemBase: BindableBase
    {
        public ItemBase(AutoatendimentoBalancaItemDto autoatendimentoBalancaItemDto)
        {
            Dto = autoatendimentoBalancaItemDto.Produto;
            // Foto stays null when decompression yields null, so views must handle a missing
            // image.
            Foto = HelperImage.Decompress(autoatendimentoBalancaItemDto.Produto.ProdutoServico.Produto.Imagem)?.ToBitmapSource();
            Descricao = autoatendimentoBalancaItemDto.Produto.ProdutoServico.Descricao.ToUpper();
            // The price is a snapshot taken here, and later price changes in the DTO do not update
            // it.
            Preco = autoatendimentoBalancaItemDto.Produto.Preco.PrecoVendaVigente;
            ProdutoSubstituto = autoatendimentoBalancaItemDto.ProdutoSubstituto;
        }

        public BitmapSource Foto
        {
            get { return GetProperty(() => Foto); }
            set { SetProperty(() => Foto, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set { SetProperty(() => Preco, value); }
        }

        public ProdutoServicoEmpresaDto Dto { get; }

        /// <summary>
        /// It may be a null-object DTO; callers test its type before using it as a real substitute.
        /// </summary>
        public ProdutoServicoEmpresaDto ProdutoSubstituto { get; }
    }
}
