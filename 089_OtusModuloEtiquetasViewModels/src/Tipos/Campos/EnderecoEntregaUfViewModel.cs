/*
 * Text field for the delivery address state, with code 29. Appearance and saving come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoEntregaUfViewModel : TextoViewModel
    {
        public EnderecoEntregaUfViewModel() { }
        public EnderecoEntregaUfViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Endereço entrega UF"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoEntregaUf"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 29; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoEntregaUfViewModel(dto);
        }
    }
}
