/*
 * Read-only Systel product record. Its long extra-information and nutrition codes match the long
 * Codigo of ISystelInformacaoExtra and ISystelInformacaoNutricional.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel
{
    public interface ISystel : IRegistro
    {
        int CodigoDepartamento { get; }
        MedidaDoProdutoBalanca TipoMedidaDoProduto { get; }
        string CodigoInterno { get; }
        decimal PrecoVenda { get; }
        int DiasValidade { get; }
        string Descricao { get; }
        long CodigoInformacaoExtraDoItem { get; }
        int CodigoImagemDoItem { get; }
        long CodigoInformacaoNutricional { get; }
        /// <summary>
        /// The label print flags use ImprimirDataValidadeOuDataEmbalagemNaEtiqueta, where Sim is 1
        /// and Nao is 0.
        /// </summary>
        ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataValidadeNaEtiqueta { get; }
        ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataEmbalagemNaEtiqueta { get; }
        int CodigoDoFornecedor { get; }
        string Lote { get; }
        string CodigoEan13Especial { get; }
        int VersaoDoPreco { get; }
    }
}
