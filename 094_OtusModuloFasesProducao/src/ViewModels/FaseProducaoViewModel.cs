/*
 * Moves a production phase's Ativo and Descricao fields between its DTO and the screen.
 * ProjectedAsViewModel copies them from the DTO into bindable properties, and AtualizarDto writes
 * them back. CriarFormulario and the title methods supply the form and its captions.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.FasesProducao.ViewModels
{
    public class FaseProducaoViewModel : ViewModelAtivoBase<FaseProducaoDto>, IViewModelPrincipal
    {
        public FaseProducaoViewModel() { }

        public FaseProducaoViewModel(FaseProducaoDto dto)
            : base(dto) { }

        public String Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            var faseProducaoDto = dto as FaseProducaoDto;

            // The as cast gives null for any other DTO type, so such a dto is left unchanged.
            if (HelperObject.IsNull(faseProducaoDto))
                return;

            faseProducaoDto.Ativo = Ativo;

            faseProducaoDto.Descricao = Descricao;

            // Both fields are set before the base call, which receives the typed reference.
            base.AtualizarDto(ref faseProducaoDto);
        }

        public IFormulario CriarFormulario()
        {
            return new FaseProducaoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Fases de produção";
        }

        public string ToTituloFicha()
        {
            return "Fase de produção";
        }
    }
}
