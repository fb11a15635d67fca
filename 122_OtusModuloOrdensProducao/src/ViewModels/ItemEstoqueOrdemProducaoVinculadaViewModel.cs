/*
 * Handles a raw-material line supplied by a linked production order. Its output stock comes from
 * the produced product of that order once the user selects it, and the selection is restricted to
 * the linked, completed order. Quantidade is a plain auto-property, so changes are raised by hand.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Enum.Industrias;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Windows;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ItemEstoqueOrdemProducaoVinculadaViewModel : BindableBase, IItemEstoqueOrdemProducaoViewModel
    {
        public ItemEstoqueOrdemProducaoVinculadaViewModel(ItemEstoqueOrdemProducaoDto dto, bool podeEditar)
        {
            Dto = dto;
            PodeEditar = podeEditar;
            
            // Dto.EstoqueSaida must be non-null when this item is built.
            Quantidade = Dto.EstoqueSaida.Quantidade;
        }

        public ISelecaoCommandParameter OrdemProducaoCommandParameter
        {
            get
            {
                // The check passes only for the order whose Id matches the linked reference and
                // whose situation code is Concluida.
                var parameter = new SelecaoValidacaoCommandParameter<OrdemProducaoDto>("OrdemProducaoListaView",
                    ordemDto =>
                    {
                        Dto.EstoqueSaida = ordemDto.ProdutoProduzido.EstoqueSaida;
                        Quantidade = Dto.EstoqueSaida.Quantidade;
                        // Quantidade has no change notification of its own, so the binding is
                        // refreshed here.
                        RaisePropertyChanged(() => Quantidade);
                    },
                    new ValidateParameter<OrdemProducaoDto>(ordemDto => ordemDto.Id.Equals(Dto.OrdemProducaoVinculadaReferencia) && ordemDto.Situacao.Codigo.Equals((int)SituacaoOrdemProducao.Concluida),
                        $"Selecione a ordem de produção '{Dto.OrdemProducaoVinculadaDescricao}' concluída!"));
                // The linked order's reference is passed along to the list view's search.
                parameter.AdicionarParametro("InformacaoPesquisa", Dto.OrdemProducaoVinculadaReferencia);
                return parameter;
            }
        }

        /// <summary>
        /// Returns the DTO as is; its EstoqueSaida was already replaced when an order was selected.
        /// </summary>
        public ItemEstoqueOrdemProducaoDto ObterDto()
        {
            return Dto;
        }

        public decimal Quantidade { get; set; }

        public ItemEstoqueOrdemProducaoDto Dto { get; }

        public bool PodeEditar
        {
            get { return GetProperty(() => PodeEditar); }
            set { SetProperty(() => PodeEditar, value); }
        }
    }
}
