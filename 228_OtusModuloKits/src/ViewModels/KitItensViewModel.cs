/*
 * Manages a kit's item list and its total. Products picked from the product list and items
 * imported from another kit both pass through AdicionarItemKit, which lets ListaItemKitViewModel
 * merge duplicates and then recomputes Total. Total uses either each item's stored price or the
 * product's current sale price, chosen by UtilizarPrecoDosItensAoVender, and is recomputed when
 * the list, the flag or the list's contents change. ProjectedAsViewModel creates ItensKit, so
 * Count and the add paths need it to have run, and AtualizarDto writes the items and flag back to
 * the KitDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Base;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitItensViewModel : ViewModelDtoBase<IEnumerable<ItemKitDto>>
    {
        #region Construtores
        public KitItensViewModel(IEnumerable<ItemKitDto> dto, bool utilizarPrecoDosItensAoVender) : base(dto)
        {
            // Setting the flag runs AtualizarTotal, which does nothing while ItensKit is still
            // null.
            UtilizarPrecoDosItensAoVender = utilizarPrecoDosItensAoVender;
            CalcularTotaisCommand = new DelegateCommand(CalcularTotais);
        }

        #endregion
        #region Propriedades

        public ListaItemKitViewModel ItensKit
        {
            get { return GetProperty(() => ItensKit); }
            // Replacing the list recomputes Total from the new items.
            set { SetProperty(() => ItensKit, value, AtualizarTotal); }
        }

        /// <summary>
        /// Has no backing property, so CalcularTotais raises its change notice by hand.
        /// </summary>
        public decimal Count => ItensKit.Itens.Count;

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }
        #endregion

        #region Comandos

        /// <summary>
        /// Built anew on each read. Each chosen product is added with quantity 1 at its current
        /// sale price, and an error on one product is shown without stopping the others.
        /// </summary>
        public virtual ISelecaoCommandParameter ProdutoServicoCommandParameter
                 => new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>(
                    "ProdutoServicoListaView",
                    produtosServicosEmpresa =>
                    {
                        foreach (var produtoServicoEmpresaDto in produtosServicosEmpresa)
                        {
                            try
                            {
                                AdicionarItemKit(produtoServicoEmpresaDto,
                                    produtoServicoEmpresaDto.Preco.PrecoVendaVigente);
                            }
                            catch (System.Exception ex)
                            {
                                HelperException.ShowLastException(ex);
                            }
                        }
                    }, true);


        /// <summary>
        /// Copies each item of the chosen kit with its own price and quantity, merging with
        /// matching products already present, then confirms the import to the user.
        /// </summary>
        public virtual ISelecaoCommandParameter KitCommandParameter
           => new SelecaoCommandParameter<KitDto>(
              "KitListaView",
              kitDto =>
              {
                  foreach (var item in kitDto.Itens)
                  {
                      AdicionarItemKit(item.ProdutoEmpresa, item.PrecoVenda, item.Quantidade);
                  }
                  DialogoFactory.MostrarDialogoConfirma(string.Format("Os itens do kit '{0}' foram importados.",
                      kitDto.Descricao)); 
              }, true);

        /// <summary>
        /// Example: adding a product with quantity 2 when the list already holds 3 of it leaves a
        /// single entry of 5 at the new price.
        /// </summary>
        private void AdicionarItemKit(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, decimal precoVenda, decimal quantidade = 1)
        {
            var itemKit = new ItemKitDto
            {
                Quantidade = quantidade,
                ProdutoEmpresa = produtoServicoEmpresaDto,
                ProdutoReferencia = produtoServicoEmpresaDto.ProdutoServico.Id,
                PrecoVenda = precoVenda
            };

            ItensKit.AdicionarItem(itemKit);
            AtualizarTotal();
        }
        #endregion
        #region Propriedades

        #region UtilizarPrecoDosItensAoVender

        public bool UtilizarPrecoDosItensAoVender
        {
            get { return GetProperty(() => UtilizarPrecoDosItensAoVender); }
            set { SetProperty(() => UtilizarPrecoDosItensAoVender, value, AtualizarTotal); }
        }
        #endregion
        #endregion

        #region Métodos de apoio

        /// <summary>
        /// The subscription lets changes made inside the list, such as removals, recompute Total
        /// and Count; Dispose removes the handler.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ItensKit = new ListaItemKitViewModel(Dto);
            ItensKit.AlterouEvent += ItensKitOnAlterouEvent;
        }

        private void ItensKitOnAlterouEvent(object sender, IEnumerable<ItemKitDto> itemKitDtos)
        {
            CalcularTotais();
        }

        private void CalcularTotais()
        {
            AtualizarTotal();
            RaisePropertyChanged(()=>Count);
        }

        public void AtualizarTotal()
        {
            if (HelperObject.IsNull(ItensKit))
                return;

            // Example: one item with quantity 2, stored price 10 and current product price 12
            // gives 20 when the flag is set and 24 when it is not.
            Total = UtilizarPrecoDosItensAoVender
                ? ItensKit.Itens.Sum(a => a.Quantidade * a.PrecoVenda)
                : ItensKit.Itens.Sum(
                    x => x.Quantidade * x.ProdutoEmpresa.Preco.PrecoVendaVigente);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO that is not a KitDto is left untouched.
            var kit = dto as KitDto;
            if (HelperObject.IsNull(kit))
                return;

            kit.UtilizarPrecoDosItensAoVender = UtilizarPrecoDosItensAoVender;
            kit.Itens = ItensKit.Itens;
            base.AtualizarDto(ref kit);
        }

        public override void Dispose()
        {
            ItensKit.AlterouEvent -= ItensKitOnAlterouEvent;
            base.Dispose();
        }

        #endregion

        public ICommand CalcularTotaisCommand { get; set; }
    }

}
