/*
 * Builds the custom-field editors for an entity's PersonalizadoDto. There is one editor for each
 * existing field and one empty editor for each available type with no field, sorted by type Id.
 * The concrete editor class is chosen by the type's flags. More types can be added through the
 * selection command. On save, AtualizarDto writes back only fields that have a value.
 */
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Base.DTO;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Domain.Main.Model;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Infraestrutura.ViewModels.CamposPersonalizado
{
    public class PersonalizadoViewModel : ViewModelDtoBase<PersonalizadoDto>
    {
        public PersonalizadoViewModel(PersonalizadoDto dto)
            : base(dto)
        {
        }

        public SelecaoCommandParameter<TipoPersonalizadoDto> TipoPersonalizadoCommandParameter
        {
            get
            {
                // A new selection parameter is created on each read, and a chosen type goes to the
                // one-argument AdicionarCampoPersonalizado.
                return new SelecaoCommandParameter<TipoPersonalizadoDto>("TipoPersonalizadoListaView",
                    AdicionarCampoPersonalizado, true);
            }
        }

        public Lista<CampoPersonalizadoViewModel> CamposPersonalizado
        {
            get { return GetProperty(() => CamposPersonalizado); }
            set { SetProperty(() => CamposPersonalizado, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Replaces the list, so projecting again discards the current editors.
            CamposPersonalizado = new Lista<CampoPersonalizadoViewModel>();
            foreach (var campoPersonalizadoDto in Dto.Campos)
            {
                AdicionarCampoPersonalizado(campoPersonalizadoDto, campoPersonalizadoDto.TipoPersonalizado);
            }
            // For example, Tipos with Ids 1, 2 and 3 and a field for type 2 give empty editors for
            // 1 and 3. Grouping by Id keeps one instance when the same Id appears as different
            // objects.
            var tiposPersonalizados = from t in Dto.Tipos.Union(Dto.Campos.Select(x => x.TipoPersonalizado)) //Faz a união entre a lista de tipos e a lista de campos
                group t by t.Id
                into g // agrupa os tipos pelo Id
                where Dto.Campos.All(i => i.TipoPersonalizado.Id != g.Key) // filtra pelos tipos personalizados não associados aos campos
                select g.FirstOrDefault();
            foreach (var tipoPersonalizadoDto in tiposPersonalizados)
            {
                AdicionarCampoPersonalizado(tipoPersonalizadoDto);
            }
            // Sorting by type Id mixes existing fields and new empty ones into one stable order.
            CamposPersonalizado.Ordenar(x => x.Dto.TipoPersonalizado.Id);
        }

        private void AdicionarCampoPersonalizado(TipoPersonalizadoDto tipoPersonalizadoDto)
        {
            var campoPersonalizadoDto = new CampoPersonalizadoDto
            {
                TipoPersonalizado = tipoPersonalizadoDto
            };
            AdicionarCampoPersonalizado(campoPersonalizadoDto, tipoPersonalizadoDto);
        }

        private void AdicionarCampoPersonalizado(CampoPersonalizadoDto campoPersonalizadoDto,
            TipoPersonalizadoDto tipoPersonalizadoDto)
        {
            // A type Id already in the list shows a message and adds nothing, so the same type
            // cannot be selected twice.
            if (CamposPersonalizado.Itens.Any(x => x.Dto.TipoPersonalizado.Id == tipoPersonalizadoDto.Id))
            {
                DialogoFactory.MostrarDialogoConfirma("Tipo personalizado já foi adicionado na lista!");
                return;
            }
            CampoPersonalizadoViewModel campoPersonalizadoViewModel = null;
            // The flags are checked in order and a later match overwrites an earlier one. A type
            // with none of the flags adds no editor.
            if(tipoPersonalizadoDto.IsDataHora)
                campoPersonalizadoViewModel = new CampoPersonalizadoDataHoraViewModel(campoPersonalizadoDto);
            if (tipoPersonalizadoDto.IsNumerico)
                campoPersonalizadoViewModel = new CampoPersonalizadoNumericoViewModel(campoPersonalizadoDto);
            if(tipoPersonalizadoDto.IsInteiro)
                campoPersonalizadoViewModel = new CampoPersonalizadoInteiroViewModel(campoPersonalizadoDto);
            if(tipoPersonalizadoDto.IsBooleano)
                campoPersonalizadoViewModel = new CampoPersonalizadoBooleanoViewModel(campoPersonalizadoDto);
            if(tipoPersonalizadoDto.IsTexto)
                campoPersonalizadoViewModel = new CampoPersonalizadoTextoViewModel(campoPersonalizadoDto);
            if(campoPersonalizadoViewModel.IsNull())
                return;
            // Projected before adding so the editor shows the DTO's values when it appears.
            campoPersonalizadoViewModel.ProjectedAsViewModel();
            CamposPersonalizado.Adicionar(campoPersonalizadoViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A ProdutoServicoEmpresaDto gets its fields on its ProdutoServico. Any other dto that
            // is not an EntityPersonalizadoBaseDto makes the cast null and nothing is written.
            var entityPersonalizadoBaseDto = dto as EntityPersonalizadoBaseDto;
            if (dto.Is<ProdutoServicoEmpresaDto>())
            {
                entityPersonalizadoBaseDto = dto.To<ProdutoServicoEmpresaDto>().ProdutoServico;
            }
            if (entityPersonalizadoBaseDto.IsNull())
                return;
            entityPersonalizadoBaseDto.Personalizado = ObterDto();
            base.AtualizarDto(ref entityPersonalizadoBaseDto);
        }


        public PersonalizadoDto ObterDto()
        {
            // Fields without a value are dropped. If none remain, a PersonalizadoDtoNull is
            // returned instead of an empty list, and the result carries only Campos, not Tipos.
            var campos = CamposPersonalizado.Itens.Where(x => x.Dto.HasValue).Select(x => x.Dto).ToList();
            if (!campos.Any())
                return new PersonalizadoDtoNull();
            return new PersonalizadoDto
            {
                Campos = campos
            };
        }
    }
}
