/*
 * Describes one payment component of an MDF-e: an amount, a free-text description and a component
 * type that defaults to Outros. TipoToText takes the type's label from
 * HelperEnum.RetornarDescricao.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ComponentePagamentoMdfeDto
    {
        private string _descricao = string.Empty;
        public decimal Valor { get; set; }
        public string Descricao { get { return _descricao; } set { _descricao = value; } }
        public TipoComponentePagamentoEnum Tipo { get; set; } = TipoComponentePagamentoEnum.Outros;

        public string TipoToText => HelperEnum.RetornarDescricao(Tipo);
    }
}
