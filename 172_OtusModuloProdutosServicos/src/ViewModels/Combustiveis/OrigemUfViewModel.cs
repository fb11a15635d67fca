/*
 * Wraps a fuel origin UF DTO as a bindable row that shows the state abbreviation for its IBGE code
 * and removes itself through a callback the owner supplies.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Combustiveis
{
    public class OrigemUfViewModel : BindableBase
    {
        public UfCombustivelDto UfCombustivelDto
        {
            get { return GetProperty(() => UfCombustivelDto); }
            set { SetProperty(() => UfCombustivelDto, value); }
        }

        public string UfOrigemToText
        {
            // Looked up on every read from the current DTO's IBGE code; setting the DTO raises no
            // notification for this property.
            get { return UFValueObjectService.ObterPorCodigoIbge(UfCombustivelDto.CodigoUfOrigem).Sigla; }
        }

        public OrigemUfViewModel(UfCombustivelDto dto, Action<object> remover)
        {
            UfCombustivelDto = dto;
            RemoverCommand = new DelegateCommand<object>(remover);
        }

        public ICommand RemoverCommand { get; set; }
    }
}
