/*
 * Text field for the delivery address country, with code 30. Appearance and saving come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoEntregaPaisViewModel : TextoViewModel
    {
        public EnderecoEntregaPaisViewModel() { }
        public EnderecoEntregaPaisViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço entrega país"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoEntregaPais"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 30; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoEntregaPaisViewModel(dto);
        }
    }
}
