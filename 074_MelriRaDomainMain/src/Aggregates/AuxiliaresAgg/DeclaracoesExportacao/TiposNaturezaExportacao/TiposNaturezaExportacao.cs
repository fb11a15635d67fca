using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    /// <summary>
    /// Classe que contém as constantes dos tipos de natureza da exportação no sistema
    /// </summary>
    public class TiposNaturezaExportacao
    {
        /// <summary>
        /// Tipo de natureza exportação direta
        /// </summary>
        public const int Direta = 1;
        /// <summary>
        /// Tipo de natureza exportação indireta
        /// </summary>
        public const int Indireta = 2;

        /// <summary>
        /// Coleção estática com os dados dos tipos de natureza exportação
        /// </summary>
        public static ISet<TipoNaturezaExportacao> Dados = new HashSet<TipoNaturezaExportacao>() { new Direta(), new Indireta() };
    }
}
