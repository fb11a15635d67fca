/*
 * Text field titled "Responsável", bound to property name Responsavel with code 32, inheriting all
 * handling from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class ResponsavelViewModel : TextoViewModel
    {
        public ResponsavelViewModel()
        {
        }

        public ResponsavelViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Responsável";

        public override string NomePropriedade => "Responsavel";

        public override int Codigo => 32;

        /// <summary>
        /// Creates another ResponsavelViewModel wrapping the supplied DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new ResponsavelViewModel(dto);
        }
    }
}
