/*
 * Manages a person's vehicle list: AtualizarDto puts its Dto list onto a PessoaDto and ignores any
 * other target, while Valido simply follows IsLista from the base.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class VeiculoViewModel : ViewModelDetalheBase<VeiculoDto, VeiculoListaManutencaoViewModel, VeiculoFichaManutencaoViewModel>
    {
        public VeiculoViewModel(List<VeiculoDto> dto) : base(dto)
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (HelperObject.IsNull(pessoaDto))
                return;

            pessoaDto.Veiculos = Dto;
            base.AtualizarDto(ref pessoaDto);
        }

        public override bool Valido => IsLista;
    }
}
