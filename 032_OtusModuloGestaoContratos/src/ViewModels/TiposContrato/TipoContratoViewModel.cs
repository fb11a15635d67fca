/*
 * Wraps a TipoContratoDto for binding: ProjectedAsViewModel copies Descricao from the DTO into the
 * view model, AtualizarDto writes it back, and as IViewModelPrincipal it also supplies the form
 * and the list and form titles.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoContratos.ViewModels.TiposContrato
{
    public class TipoContratoViewModel : ViewModelDtoBase<TipoContratoDto>, IViewModelPrincipal
    {
        public TipoContratoViewModel()
        {
        }

        public TipoContratoViewModel(TipoContratoDto dto)
            : base(dto)
        {
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The as-cast gives null for any other DTO type, and the method then returns without
            // writing anything.
            var dtoContrato = dto as TipoContratoDto;
            if (dtoContrato.IsNull())
                return;

            dtoContrato.Descricao = Descricao;

            // Descricao is copied first, so the base call receives a DTO that already holds the
            // edited value.
            base.AtualizarDto(ref dtoContrato);
        }

        public IFormulario CriarFormulario()
        {
            // The form is built over the same Dto this view model wraps.
            return new TipoContratoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Tipos de contrato";
        }

        public string ToTituloFicha()
        {
            return "Tipo do contrato";
        }
    }
}
