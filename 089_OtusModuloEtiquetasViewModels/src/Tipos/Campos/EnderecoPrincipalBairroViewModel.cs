/*
 * Text field for the main address district, with code 20. It is one of a set of main address
 * fields sharing TextoViewModel behaviour.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoPrincipalBairroViewModel : TextoViewModel
    {
        public EnderecoPrincipalBairroViewModel() { }
        public EnderecoPrincipalBairroViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço principal bairro"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoPrincipalBairro"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 20; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoPrincipalBairroViewModel(dto);
        }
    }
}
