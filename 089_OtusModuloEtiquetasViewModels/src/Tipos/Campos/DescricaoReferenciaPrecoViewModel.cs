/*
 * Text field for the description of the sale price reference, with code 37. Behaviour is inherited
 * from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DescricaoReferenciaPrecoViewModel : TextoViewModel
    {
        public DescricaoReferenciaPrecoViewModel() { }
        public DescricaoReferenciaPrecoViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Descrição da referência do preço de venda"; }
        }

        /// <summary>
        /// The word order here, DescricaoPrecoReferencia, differs from the class name. The label
        /// binds to this string exactly as written.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "DescricaoPrecoReferencia"; }
        }

        public override int Codigo
        {
            get { return 37; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DescricaoReferenciaPrecoViewModel(dto);
        }
    }
}
