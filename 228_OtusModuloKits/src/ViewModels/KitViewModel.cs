/*
 * Holds a kit's main fields for the list and the main tab. ProjectedAsViewModel copies them from
 * the KitDto and AtualizarDto copies them back. Through its interfaces the class also builds the
 * kit form and supplies the list and record titles.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Darfs;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Kits.ViewModels 
{
    public class KitViewModel : ViewModelAtivoBase<KitDto>, IViewModelPrincipal, IViewModelTitulo
    {
        #region Propriedades
        /// <summary>
        /// RequiredAttribute with AllowEmptyStrings false rejects null, empty and whitespace-only
        /// descriptions with this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string CodigoInterno
        {
            get { return GetProperty(() => CodigoInterno); }
            set { SetProperty(() => CodigoInterno, value); }
        }

        public bool EnviarParaBalanca
        {
            get { return GetProperty(() => EnviarParaBalanca); }
            set { SetProperty(() => EnviarParaBalanca, value); }
        }
        #endregion
        #region Construtor
        public KitViewModel() { }

        public KitViewModel(KitDto dto) : base(dto) { }
        #endregion
        #region Métodos de Apoio
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            CodigoInterno = Dto.CodigoInterno;
            EnviarParaBalanca = Dto.EnviarParaBalanca;
        }

        /// <summary>
        /// Any DTO that is not a KitDto is left untouched. Otherwise the four fields are written
        /// before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var kit = dto as KitDto;
            if (kit == null)
                return;

            kit.Ativo = Ativo;
            kit.Descricao = Descricao;
            kit.CodigoInterno = CodigoInterno;
            kit.EnviarParaBalanca = EnviarParaBalanca;
            base.AtualizarDto(ref kit);
        }

        /// <summary>
        /// Builds a new KitFormulario with both tabs around this view model's Dto on every call.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new KitFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Listagem de Kits";
        }

        public string ToTituloFicha()
        {
            return "Montagem de Kit";
        }

        #endregion
    }

}
