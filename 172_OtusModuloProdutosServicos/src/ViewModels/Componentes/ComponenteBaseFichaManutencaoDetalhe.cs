/*
 * Detail form view model for one component of a product. The user picks a product from a selection
 * list, and only products with Normal stock are accepted. The chosen description and Id are kept
 * until AtualizarDto writes them into a ComponenteDto, and ProjectedAsViewModel loads them back
 * from Dto.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Componentes
{
    public class ComponenteBaseFichaManutencaoDetalhe : FichaManutencaoDetalheBase<ComponenteDto>
    {
        public ComponenteBaseFichaManutencaoDetalhe(ComponenteDto baseDto)
            : base(baseDto)
        {
        }

        public virtual SelecaoCommandParameter<ProdutoServicoEmpresaDto> ComponenteCommandParameter
        {
            get
            {
                // A new parameter is built on each read, and the chosen product comes back through
                // AlterouProduto.
                return new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                    AlterouProduto,
                    true);
            }
        }


        [Required(ErrorMessage = "O campo 'Produto componente' é obrigatório.")]
        public string ProdutoDescricao
        {
            get { return GetProperty(() => ProdutoDescricao); }
            set { SetProperty(() => ProdutoDescricao, value); }
        }


        private void AlterouProduto(ProdutoServicoEmpresaDto produto)
        {
            // A product whose stock is not Normal is refused with a dialog, and the earlier
            // selection stays unchanged.
            if (!produto.ProdutoEmpresa.Estoque.IsNormal)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    @"Somente produtos com estoque do tipo 'Normal' podem ser selecionados.", false,
                    HorizontalAlignment.Center);
                return;
            }

            ProdutoDescricao = produto.ProdutoServico.Descricao;
            ProdutoReferencia = produto.ProdutoServico.Id;
        }

        public string ProdutoReferencia
        {
            // Set only by a product selection or by projection; unlike ProdutoDescricao, it does
            // not go through SetProperty.
            get;
            protected set;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProcurado = dto as ComponenteDto;

            // Any other DTO type leaves dto untouched, and base.AtualizarDto is not reached.
            if (dtoProcurado == null)
            {
                return;
            }

            dtoProcurado.ProdutoDescricao = ProdutoDescricao;
            dtoProcurado.ProdutoReferencia = ProdutoReferencia;

            base.AtualizarDto(ref dtoProcurado);
        }

        public override void ProjectedAsViewModel()
        {
            ProdutoDescricao = Dto.ProdutoDescricao;
            ProdutoReferencia = Dto.ProdutoReferencia;
        }
    }
}
