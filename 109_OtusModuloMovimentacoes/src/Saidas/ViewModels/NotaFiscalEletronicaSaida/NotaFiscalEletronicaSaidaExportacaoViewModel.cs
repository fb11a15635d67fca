/*
 * Edits the export fields of a MovimentacaoDto: UF of departure, place of embarkation and place of
 * dispatch. ProjectedAsViewModel copies them from Dto into the properties. From then on each
 * setter writes the new value straight back to Dto, and AtualizarDto copies all three into
 * whatever dto it is given. All three fields are required for validation.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class NotaFiscalEletronicaSaidaExportacaoViewModel : ViewModelDtoBase<MovimentacaoDto>
    {
        public NotaFiscalEletronicaSaidaExportacaoViewModel(MovimentacaoDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            UfSaidaPais = Dto.UfSaidaPais;
            LocalEmbarque = Dto.LocalEmbarque;
            LocalDespacho = Dto.LocalDespacho;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Copies into the dto passed in, which can be a different object from Dto. The base
            // AtualizarDto is not called here.
            var movimentacaoDto = (dto as MovimentacaoDto);
            movimentacaoDto.LocalDespacho = LocalDespacho;
            movimentacaoDto.LocalEmbarque = LocalEmbarque;
            movimentacaoDto.UfSaidaPais = UfSaidaPais;
        }

        [Required(ErrorMessage = "O campo 'UF saída país' é obrigatório.")]
        public UFDto UfSaidaPais
        {
            get { return GetProperty(() => UfSaidaPais); }
            // The callback keeps Dto in step with every accepted change, not only when
            // AtualizarDto runs.
            set { SetProperty(() => UfSaidaPais, value, () =>
            {
                Dto.UfSaidaPais = UfSaidaPais;
            }); }
        }

        [Required(ErrorMessage = "O campo 'Local embarque' é obrigatório.")]
        public string LocalEmbarque
        {
            get { return GetProperty(() => LocalEmbarque); }
            set { SetProperty(() => LocalEmbarque, value, () =>
            {
                Dto.LocalEmbarque = LocalEmbarque;
            }); }
        }

        [Required(ErrorMessage = "O campo 'Local despacho' é obrigatório.")]
        public string LocalDespacho
        {
            get { return GetProperty(() => LocalDespacho); }
            set { SetProperty(() => LocalDespacho, value, () =>
            {
                Dto.LocalDespacho = LocalDespacho;
            }); }
        }

        public SelecaoCommandParameter<UFDto> UfSaidaPaisCommandParameter
        {
            get
            {
                // A new parameter is built on each read. Its callback assigns the chosen UF
                // through the setter, so Dto is updated as well.
                return new SelecaoCommandParameter<UFDto>("UFListaView", u => UfSaidaPais = u, true);
            }
        }
    }
}
