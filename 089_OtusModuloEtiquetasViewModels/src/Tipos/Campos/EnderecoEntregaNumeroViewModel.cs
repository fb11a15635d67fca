/*
 * Text field for the delivery address number, with code 42. Appearance and saving come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoEntregaNumeroViewModel : TextoViewModel
    {
        public EnderecoEntregaNumeroViewModel() { }
        public EnderecoEntregaNumeroViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço entrega número"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoEntregaNumero"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 42; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoEntregaNumeroViewModel(dto);
        }
    }
}
