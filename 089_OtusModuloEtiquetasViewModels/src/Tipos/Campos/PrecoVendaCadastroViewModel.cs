/*
 * Monetary field titled "Preço de venda do cadastro", with property name PrecoVendaCadastro and
 * code 98, deriving from MonetarioViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class PrecoVendaCadastroViewModel : MonetarioViewModel
    {
        public PrecoVendaCadastroViewModel()
        {
        }

        public PrecoVendaCadastroViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Preço de venda do cadastro";

        public override string NomePropriedade => "PrecoVendaCadastro";

        public override int Codigo => 98;

        /// <summary>
        /// Lets any existing instance produce a new PrecoVendaCadastroViewModel from a DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new PrecoVendaCadastroViewModel(dto);
        }
    }
}
