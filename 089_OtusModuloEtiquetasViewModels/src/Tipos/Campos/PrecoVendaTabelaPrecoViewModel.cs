/*
 * Monetary field titled "Preço de venda da tabela indicada", mapped to property name
 * PrecoVendaTabelaPreco and code 50, built on MonetarioViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class PrecoVendaTabelaPrecoViewModel : MonetarioViewModel
    {
        public PrecoVendaTabelaPrecoViewModel()
        {
        }

        public PrecoVendaTabelaPrecoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Preço de venda da tabela indicada";

        public override string NomePropriedade => "PrecoVendaTabelaPreco";

        public override int Codigo => 50;

        /// <summary>
        /// Wraps the supplied DTO in a new PrecoVendaTabelaPrecoViewModel.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new PrecoVendaTabelaPrecoViewModel(dto);
        }
    }
}
