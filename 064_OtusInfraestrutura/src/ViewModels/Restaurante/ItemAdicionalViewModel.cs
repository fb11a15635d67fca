/*
 * Turns an ItemAdicional domain entity into bindable display data. That data is the upper-cased
 * screen description, a photo rebuilt from the product's or service's compressed image, and the
 * printer set on the company's product or service. The parameterless constructor leaves all of
 * these unset. ItemAdicionalSelecionadoViewModel builds on this class by passing the same entity
 * to the second constructor.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Windows.Media.Imaging;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class ItemAdicionalViewModel : BindableBase
    {        
        #region Propriedades
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public BitmapSource Foto
        {
            get { return GetProperty(() => Foto); }
            set { SetProperty(() => Foto, value); }
        }

        public ItemAdicional ItemAdicional { get; protected set; }
        public Impressora ImpressoraProduto { get; protected set; }
        #endregion

        #region Construtor

        public ItemAdicionalViewModel() 
        {
        }

        /// <summary>
        /// itemAdicional, its DescricaoTela, ProdutoServicoEmpresa and ProdutoServico are
        /// dereferenced without null checks, so each must be non-null.
        /// </summary>
        public ItemAdicionalViewModel(ItemAdicional itemAdicional)
        {
            ItemAdicional = itemAdicional;            
            Descricao = itemAdicional.DescricaoTela.ToUpper();
            // Anything that is not a Produto is read as a Servico. If the image is missing at any
            // step of the null-conditional chain, Foto stays null.
            Foto = itemAdicional.ProdutoServicoEmpresa.ProdutoServico.Is<Produto>()
                ? itemAdicional.ProdutoServicoEmpresa.ProdutoServico.To<Produto>()?.Imagem?.Decompress()?.ToBitmapSource()
                : itemAdicional.ProdutoServicoEmpresa.ProdutoServico.To<Servico>()?.Imagem?.Decompress()?.ToBitmapSource();

            ImpressoraProduto = itemAdicional.ProdutoServicoEmpresa?.Impressora;            
        }

        #endregion
    }
}
