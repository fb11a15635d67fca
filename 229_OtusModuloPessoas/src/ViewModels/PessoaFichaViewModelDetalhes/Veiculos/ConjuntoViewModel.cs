/*
 * Manages a person's vehicle sets and gives every editor it creates the same pool of available
 * vehicles. Saving is allowed only when the base allows it and the current editor has a traction
 * vehicle and at least one secondary; AtualizarDto writes the set list onto a PessoaDto.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class ConjuntoViewModel : ViewModelDetalheBase<ConjuntoDto, ConjuntoListaManutencaoViewModel, ConjuntoFichaManutencaoViewModel>
    {
        private readonly IEnumerable<VeiculoDto> _veiculosDisponiveis;

        public ConjuntoViewModel(List<ConjuntoDto> dto, IEnumerable<VeiculoDto> veiculosDisponiveis) : base(dto)
        {
            // A null pool becomes an empty list, so each editor still receives a usable, empty
            // choice set.
            _veiculosDisponiveis = veiculosDisponiveis ?? new List<VeiculoDto>();
        }

        protected override ConjuntoFichaManutencaoViewModel Instanciar(ConjuntoDto dto)
        {
            var vm = new ConjuntoFichaManutencaoViewModel(dto) 
            {
                VeiculosDisponiveis = _veiculosDisponiveis
            };
            // Projection runs after the pool is assigned, since it builds the pick lists from it.
            vm.ProjectedAsViewModel();
            return vm;
        }


        protected override bool PodeGravar()
        {
            return base.PodeGravar() && FichaDetalheViewModel != null && FichaDetalheViewModel.PrincipalSelecionado && FichaDetalheViewModel.TemSecundarios;
        }


        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (HelperObject.IsNull(pessoaDto))
                return;

            pessoaDto.Conjuntos = Dto;
            base.AtualizarDto(ref pessoaDto);
        }

        public override bool Valido => IsLista;
    }
}
