using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao
{
    /// <summary>
    /// Factory para criar um TipoDocumentoExportacao
    /// </summary>
    public class TipoDocumentoExportacaoFactory
    {
        /// <summary>
        /// Criar um TipoDocumentoExportacao
        /// </summary>
        /// <param name="codigo">Código para identificação do tipo do documento da exportação</param>
        /// <returns>Entidade TipoDocumentoExportacao</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual TipoDocumentoExportacao Criar(int codigo)
        {
            // Codes other than the two declaration types return null, and the declaration
            // constructor rejects that null.
            switch (codigo)
            {
                // Each call returns a new instance rather than the one held in
                // TiposDocumentoExportacao.Dados.
                case TiposDocumentoExportacao.DeclaracaoExportacao:
                    return new TipoDeclaracaoExportacao();
                case TiposDocumentoExportacao.DeclaracaoSimplificadaExportacao:
                    return new TipoDeclaracaoSimplificadaExportacao();
                default:
                    return null;
            }
        }
    }
}
