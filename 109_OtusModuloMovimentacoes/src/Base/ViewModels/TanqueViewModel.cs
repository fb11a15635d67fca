/*
 * Row view model for a fuel tank DTO, exposing the tank's text and quantity as bindable
 * properties.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class TanqueViewModel : ViewModelDtoBase<TanqueCombustivelDto>
    {
        public TanqueViewModel(TanqueCombustivelDto tanqueCombustivelDto) : base(tanqueCombustivelDto)
        {
        }

        public string Tanque
        {
            get => GetProperty(() => Tanque);
            set => SetProperty(() => Tanque, value);
        }

        public decimal Quantidade
        {
            get => GetProperty(() => Quantidade);
            set => SetProperty(() => Quantidade, value);
        }

        public override void ProjectedAsViewModel()
        {
            // Copies the DTO's text, read through BaseDto, and its quantity into the bindable
            // properties; the setters do not write back to the DTO.
            Tanque = ((BaseDto)Dto).ToText;
            Quantidade = Dto.Quantidade;
        }
    }
}
