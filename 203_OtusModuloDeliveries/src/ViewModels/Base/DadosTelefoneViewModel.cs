/*
 * Edits a single phone number for a person; it is filled from a phone DTO and written back as the
 * person's main phone.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Base
{
    public class DadosTelefoneViewModel : ViewModelPartialBase<TelefoneDto>
    {
        [Required(ErrorMessage = "O campo 'telefone' é obrigatório", AllowEmptyStrings = false)]
        public string Telefone
        {
            get => GetProperty(() => Telefone);
            set => SetProperty(() => Telefone, value);
        }

        public DadosTelefoneViewModel(TelefoneDto dto) : base(dto)
        {
        }

        protected override void ProjectedAsPartialViewModel()
        {
            Telefone = Dto.Numero;
        }

        public override void AtualizarDto<T>(ref T dto) {
            var dtoPessoa = dto as PessoaDto;
            // An empty number stores the null object TelefoneDtoNull; otherwise a new TelefoneDto
            // carrying only the number replaces the main phone.
            if (HelperObject.IsNull(dtoPessoa) || string.IsNullOrEmpty(Telefone)) {
                dtoPessoa!.TelefonePrincipal = new TelefoneDtoNull();
                return;
            }
            dtoPessoa!.TelefonePrincipal = new TelefoneDto {Numero = Telefone};
        }
    }
}
