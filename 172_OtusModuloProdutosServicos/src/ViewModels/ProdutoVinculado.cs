/*
 * Pairs a company product/service with the IMendes product chosen as similar.
 * ProdutoServicoEmpresa raises change notification through BindableBase, while ProdutoRelacionado
 * is a plain auto-property that raises none.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.DescricaoProdutos;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ProdutoVinculado : BindableBase
    {
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get { return GetProperty(() => ProdutoServicoEmpresa); }
            set { SetProperty(() => ProdutoServicoEmpresa, value); }
        }

        public Produto ProdutoRelacionado { get; set; }

        public void SetarProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            ProdutoServicoEmpresa = produtoServicoEmpresa;
        }
    }
}
