/*
 * Text field for the delivery address municipality, with code 28. Appearance and saving come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoEntregaMunicipioViewModel : TextoViewModel
    {
        public EnderecoEntregaMunicipioViewModel() { }
        public EnderecoEntregaMunicipioViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço entrega município"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoEntregaMunicipio"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 28; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoEntregaMunicipioViewModel(dto);
        }
    }
}
