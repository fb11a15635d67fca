/*
 * Main view model for a status DAV-OS record. It holds a description, a color editor and a default
 * flag on top of the base's Ativo. ProjectedAsViewModel loads these from the DTO, AtualizarDto
 * writes them back, and CriarFormulario builds the form over the same Dto.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Tipos;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.StatusDavOs
{
    public class StatusDavOsCadastroViewModel : ViewModelAtivoBase<StatusDavOsCadastroDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Color used when the DTO has none: an empty Dto.Cor puts this value in Cor, and
        /// AtualizarDto then stores it in the DTO.
        /// </summary>
        private const string CorInicialPersonalizado = "#546e7a";

        public StatusDavOsCadastroViewModel() { }
        public StatusDavOsCadastroViewModel(StatusDavOsCadastroDto dto) : base(dto) { }

        /// <summary>
        /// Besides being required, the description may hold at most 60 characters.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        [StringLength(60, ErrorMessage = "O campo 'Descrição' não deve ultrapassar 60 caracteres.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public PopupColorEditViewModel Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }

        public bool Padrao
        {
            get { return GetProperty(() => Padrao); }
            // PodeEditarDados is derived from Padrao, so it must be raised again whenever Padrao
            // changes.
            set { SetProperty(() => Padrao, value, () => RaisePropertyChanged(() => PodeEditarDados)); }
        }

        public bool PodeEditarDados
        {
            get { return !Padrao; }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Cor = CriarCor(Dto.Cor.IsNullOrEmpty() ? CorInicialPersonalizado : Dto.Cor);
            Padrao = Dto.Padrao;
        }

        private static PopupColorEditViewModel CriarCor(string valor)
        {
            var cor = new PopupColorEditViewModel(new TextoDto { Titulo = "Cor", Valor = valor });
            // A value missing from ListaCores is inserted at the top, so the stored color always
            // appears in the list.
            if (!cor.ListaCores.Contains(valor))
            {
                cor.ListaCores.Insert(0, valor);
            }

            return cor;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var statusDavOs = dto as StatusDavOsCadastroDto;
            if (statusDavOs.IsNull())
                return;

            // The base update runs first, then these fields overwrite the target; Ativo is written
            // here too.
            base.AtualizarDto(ref statusDavOs);

            statusDavOs.Descricao = Descricao;
            // A missing editor or a null value is saved as an empty string.
            statusDavOs.Cor = Cor.IsNull() ? string.Empty : Cor.Valor.ToStringEmptyWhenNull();
            statusDavOs.Ativo = Ativo;
            statusDavOs.Padrao = Padrao;
        }

        public IFormulario CriarFormulario()
        {
            return new StatusDavOsCadastroFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Status DAV-OS";
        }

        public string ToTituloFicha()
        {
            return "Status DAV-OS";
        }
    }
}
