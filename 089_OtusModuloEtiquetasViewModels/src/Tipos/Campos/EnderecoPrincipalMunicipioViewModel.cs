/*
 * Text field for the main address municipality, with code 22. Appearance, saving and printing come
 * from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoPrincipalMunicipioViewModel : TextoViewModel
    {
        public EnderecoPrincipalMunicipioViewModel() { }
        public EnderecoPrincipalMunicipioViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço principal município"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoPrincipalMunicipio"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 22; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoPrincipalMunicipioViewModel(dto);
        }
    }
}
