/*
 * Principal view model of a price-cost record, which moves data between a CalculoPrecoCustoDto and
 * bindable properties in both directions. ProjectedAsViewModel fills Descricao, Ativo and a new
 * constituent checklist from the Dto, and AtualizarDto copies them back into a target DTO. It also
 * supplies list and form titles and creates the record's form.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CalculosPrecoCusto.ViewModels
{
    public class CalculoPrecoCustoViewModel : ViewModelAtivoBase<CalculoPrecoCustoDto>, IViewModelPrincipal
    {
        public CalculoPrecoCustoViewModel()
        {
        }

        public CalculoPrecoCustoViewModel(CalculoPrecoCustoDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Builds a new Constituidores checklist on every projection, then ticks only the items
        /// whose Codigo appears in Dto.Constituidores.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Constituidores = new ListaConstituidorDetalheViewModel();
            Constituidores.Atualizar(Dto.Constituidores);
        }

        [
        Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")
        ]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The third argument writes each new value back into Dto.Descricao, so the Dto follows
            // edits without waiting for AtualizarDto.
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }

        public ListaConstituidorDetalheViewModel Constituidores { get; protected set; }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A target of any other type is left untouched, and the base update is skipped.
            var calculoPrecoDto = dto as CalculoPrecoCustoDto;
            if (calculoPrecoDto == null)
                return;

            calculoPrecoDto.Descricao = Descricao;
            calculoPrecoDto.Ativo = Ativo;
            // ListaDtos builds new ConstituidorDto objects from the checklist's selection, so the
            // target shares no constituent objects with the checklist.
            calculoPrecoDto.Constituidores = Constituidores.ListaDtos;

            base.AtualizarDto(ref calculoPrecoDto);
        }

        public string ToTituloLista()
        {
            return "Cálculos do preço de custo";
        }

        public string ToTituloFicha()
        {
            return "Cálculo do preço de custo";
        }

        public IFormulario CriarFormulario()
        {
            return new CalculoPrecoCustoFormulario(Dto);
        }
    }
}
