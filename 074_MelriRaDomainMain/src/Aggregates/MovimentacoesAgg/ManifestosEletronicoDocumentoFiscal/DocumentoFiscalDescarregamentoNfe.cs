/*
 * The NF-e kind of unloaded fiscal document. It adds no members, and its type is what separates it
 * from the CT-e kind. The factory builds it whenever its CT-e flag is false.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class DocumentoFiscalDescarregamentoNfe: DocumentoFiscalDescarregamento
    {
        /// <summary>
        /// Forwards all six arguments unchanged to the base constructor, where the ChaveAcesso null
        /// check and all assignments happen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentoFiscalDescarregamentoNfe(string chaveAcesso,
                                                    string segundoCodigoBarras,
                                                    bool indicadorReentrega,
                                                    IEnumerable<UnidadeTransporte> unidadesTransporte,
                                                    decimal preco,
                                                    decimal peso) : base(chaveAcesso,
                                                                            segundoCodigoBarras,
                                                                            indicadorReentrega,
                                                                            unidadesTransporte,
                                                                            preco,
                                                                            peso)
        {

        }

        /// <summary>
        /// Runs the base parameterless constructor, so no check is made and every property keeps
        /// its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentoFiscalDescarregamentoNfe() { }
    }
}
