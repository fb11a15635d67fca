using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao
{
    /// <summary>
    /// Classe que contém as constantes dos tipos de Documento de exportação no sistema
    /// </summary>
    public class TiposDocumentoExportacao
    {
        /// <summary>
        /// Tipo do documento da declaração da exportação
        /// </summary>
        public const int DeclaracaoExportacao = 1;
        /// <summary>
        /// Tipo do documento da declaração simplificada da exportação
        /// </summary>
        public const int DeclaracaoSimplificadaExportacao = 2;

        /// <summary>
        /// Coleção estática com os dados dos tipos de documento de exportação
        /// </summary>
        public static ISet<TipoDocumentoExportacao> Dados = new HashSet<TipoDocumentoExportacao>() { new TipoDeclaracaoExportacao(), new TipoDeclaracaoSimplificadaExportacao() };
    }
}
