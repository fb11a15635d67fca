/*
 * View model for one approved produced item that still has to be linked to a registered product.
 * Its single command opens the product-add form, passing the item's DTO. The form's callback
 * stores the returned product and copies its id, internal code and description into the item. The
 * command is enabled only while no product is linked, and validation requires that a product
 * description exist.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class ItemRelacaoProdutoProduzidoAprovadoViewModel : ViewModelBase<ItemOrcamentoIndustriaDto>
    {
        public ItemRelacaoProdutoProduzidoAprovadoViewModel(ItemOrcamentoIndustriaDto dto) : base(dto)
        {

            // CanExecute depends on ProdutoDescricao, so registering is offered only for items
            // that have no product yet.
            CadastrarProdutoCommandParameter = new DelegateCommand<object>(CadastrarProduto, PodeCadastrarProduto);
        }

        private void CadastrarProduto(object obj)
        {
            if (!(obj is ICommand command))
                return;

            var selecaoCommandParameter = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoFichaAdicionarView",
                dto =>
                {
                    ProdutoServicoEmpresaDto = dto;

                    // Copies the product's reference, code and description into the wrapped DTO so
                    // they travel with the item.
                    Model.ProdutoReferencia = ProdutoServicoEmpresaDto.ProdutoServico.Id;
                    Model.CodigoInterno = ProdutoServicoEmpresaDto.ProdutoServico.CodigoInterno;
                    Model.Descricao = ProdutoServicoEmpresaDto.ProdutoServico.Descricao;

                    // ProdutoDescricao is computed from the stored product, so a notification is
                    // needed for bindings and validation to see the new value.
                    RaisePropertyChanged(() => ProdutoDescricao);
                }, true);
            
            selecaoCommandParameter.AdicionarParametro("ItemOrcamentoIndustriaDto", Model);

            command.Execute(selecaoCommandParameter);
        }

        private bool PodeCadastrarProduto(object arg)
        {
            return string.IsNullOrWhiteSpace(ProdutoDescricao);
        }

        
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresaDto{get;set;}

        #region ProdutoDescricao

        /// <summary>
        /// The empty string returned before a product is linked fails this rule, which marks the
        /// item invalid until a product is registered.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "É obrigatório cadastrar o item.")]
        public string ProdutoDescricao
        {
            get
            {
                if (ProdutoServicoEmpresaDto != null)
                    return ProdutoServicoEmpresaDto.ToText;

                return string.Empty;
            }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
     
        }


        public ICommand CadastrarProdutoCommandParameter { get; set; }

    }
}
