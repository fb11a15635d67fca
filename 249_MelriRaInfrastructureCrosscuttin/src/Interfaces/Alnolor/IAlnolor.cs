/*
 * Read-only Alnolor product contract. It does not extend ISystel, so code that handles both must
 * map the matching fields separately.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor
{
    /// <summary>
    /// Alnolor product record; the same as Systel plus a link to a tare record through CodigoTara.
    /// </summary>
    public interface IAlnolor : IRegistro
    {
        int CodigoDepartamento { get; }
        MedidaDoProdutoBalanca TipoMedidaDoProduto { get; }
        string CodigoInterno { get; }
        decimal PrecoVenda { get; }
        int DiasValidade { get; }
        string Descricao { get; }
        /// <summary>
        /// The long extra-information and nutrition codes have the same types as the Codigo of
        /// IAlnolorInformacaoExtra and of the nutrition interfaces.
        /// </summary>
        long CodigoInformacaoExtraDoItem { get; }
        int CodigoImagemDoItem { get; }
        long CodigoInformacaoNutricional { get; }
        /// <summary>
        /// Both label flags use an enum where Sim is 1 and Nao is 0.
        /// </summary>
        ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataValidadeNaEtiqueta { get; }
        ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataEmbalagemNaEtiqueta { get; }
        int CodigoDoFornecedor { get; }
        string Lote { get; }
        string CodigoEan13Especial { get; }
        int VersaoDoPreco { get; }
        long CodigoTara { get; }
    }
}
