/*
 * Wraps one add-on item of a quick-menu group for display. The constructor copies the item's
 * upper-cased screen description, its product or service image as a bitmap, its group, the group's
 * benefit value and the product's printer. The parameterless constructor leaves all of these
 * unset.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public class ItemMenuRapidoAdicionalViewModel : BindableBase
    {
        public ItemMenuRapidoAdicionalViewModel()
        {
        }

        public ItemMenuRapidoAdicionalViewModel(ItemAdicionalMenuRapido itemAdicionalMenuRapido, GrupoComplementoMenuRapido grupo)
        {
            ItemAdicionalMenuRapido = itemAdicionalMenuRapido;

            #region props

            Descricao = itemAdicionalMenuRapido.DescricaoTela.ToUpper();
            // Uses the Produto image when the item is a Produto, otherwise the Servico image. A
            // missing image leaves Foto null.
            Foto = itemAdicionalMenuRapido.ProdutoServicoEmpresa.ProdutoServico.Is<Produto>() ? itemAdicionalMenuRapido.ProdutoServicoEmpresa.ProdutoServico.To<Produto>()?.Imagem?.Decompress()?.ToBitmapSource() : itemAdicionalMenuRapido.ProdutoServicoEmpresa.ProdutoServico.To<Servico>()?.Imagem?.Decompress()?.ToBitmapSource();
            Grupo = grupo;
            // Copied once, so later changes to the group's ValorBeneficio do not reach this view
            // model.
            ValorDescontarBeneficio = grupo.ValorBeneficio;
            ImpressoraProduto = itemAdicionalMenuRapido.ProdutoServicoEmpresa?.Impressora;

            #endregion props
        }

        public String Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public BitmapSource Foto
        {
            get { return GetProperty(() => Foto); }
            set { SetProperty(() => Foto, value); }
        }

        public decimal ValorDescontarBeneficio { get; set; }
        public GrupoComplementoMenuRapido Grupo { get; set; }
        public Impressora ImpressoraProduto { get; protected set; }
        public ItemAdicionalMenuRapido ItemAdicionalMenuRapido { get; protected set; }

        /// <summary>
        /// Descriptions over 40 characters align to the top: 41 characters gives "Top" and 40 gives
        /// "Center".
        /// </summary>
        public string VerticalAlignment => Descricao.IsNotNull() && Descricao.Length > 40 ? "Top" : "Center";
    }
}
