/*
 * Detail section for an animal's PesagemDto list that ties together the list and edit view models,
 * gates add, update and remove on the PermitirManutencaoPesagem permission and writes the edited
 * list back into the owning AnimalDto.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels
{
    public class PesagemViewModel : ViewModelDetalheBase<PesagemDto, PesagemListaManutencaoViewModel, PesagemFichaManutencaoViewModel>
    {
        public PesagemViewModel(List<PesagemDto> dto) : base(dto)
        {
        }

        protected override bool PodeAdicionar()
        {
            return DadosSistema.VerificarPermissao<Animal, PermitirManutencaoPesagem>();
        }

        protected override bool PodeAtualizar(object item)
        {
            // Update and remove keep the base check on the item and add the permission; add uses
            // the permission alone.
            return base.PodeAtualizar(item) && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoPesagem>();
        }

        protected override bool PodeRemover(object item)
        {
            return base.PodeRemover(item) && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoPesagem>();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoOutroDto = dto as AnimalDto;
            if (tipoOutroDto.IsNull()) { return; }
            // Replaces AnimalDto.Pesagens with this view model's list; any other dto type is
            // ignored without calling the base.
            tipoOutroDto.Pesagens = Dto;
            base.AtualizarDto(ref tipoOutroDto);
        }

        /// <summary>
        /// Always reports valid.
        /// </summary>
        public override bool Valido => true;
    }
}
