/*
 * Wraps a SincronizacaoEcommerceDto for the list and form screens and exposes Ativo and Descricao
 * for binding. Projection copies those two values from the dto, and AtualizarDto writes them back
 * before the base update. It also builds the form and gives the titles for the list and the form.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoEcommerceViewModel : ViewModelAtivoBase<SincronizacaoEcommerceDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public SincronizacaoEcommerceViewModel()
        { }

        public SincronizacaoEcommerceViewModel(SincronizacaoEcommerceDto dto) : base(dto)
        { }

        /// <summary>
        /// Validation rejects null or empty text and shows the given message.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Only the form projection copies values; the list projection leaves the properties
            // unset.
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }

        public override void ProjectedAsListaViewModel()
        { }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto of any other type is left untouched, and the base update is skipped.
            if (!(dto is SincronizacaoEcommerceDto castDto)) return;
            castDto.Ativo = Ativo;
            castDto.Descricao = Descricao;

            base.AtualizarDto(ref castDto);
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormulario CriarFormulario()
        {
            return new SincronizacaoEcommerceFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Sincronizações E-commerce";
        }

        public string ToTituloFicha()
        {
            return "Sincronização E-commerce";
        }
    }
}
