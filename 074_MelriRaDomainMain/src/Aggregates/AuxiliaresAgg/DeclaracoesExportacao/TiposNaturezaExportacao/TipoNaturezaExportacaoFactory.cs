using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    /// <summary>
    /// Factory para criar um TipoNaturezaExportacao
    /// </summary>
    public class TipoNaturezaExportacaoFactory
    {
        /// <summary>
        /// Criar um TipoNaturezaExportacao
        /// </summary>
        /// <param name="codigo">Código para identificação do tipo da natureza da exportação</param>
        /// <returns>Entidade TipoNaturezaExportacao</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual TipoNaturezaExportacao Criar(int codigo)
        {
            // Codes other than Direta and Indireta return null, and the declaration constructor
            // rejects that null.
            switch (codigo)
            {
                // Each call returns a new instance rather than the one held in
                // TiposNaturezaExportacao.Dados.
                case TiposNaturezaExportacao.Direta:
                    return new Direta();
                case TiposNaturezaExportacao.Indireta:
                    return new Indireta();
                default:
                    return null;
            }
        }
    }
}
