/*
 * Text field for the delivery address itself, with code 25. Its district, postal code and other
 * parts are separate fields.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoEntregaViewModel : TextoViewModel
    {
        public EnderecoEntregaViewModel() { }
        public EnderecoEntregaViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço entrega"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoEntrega"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 25; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoEntregaViewModel(dto);
        }
    }
}
