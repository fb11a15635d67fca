using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    /// <summary>
    /// Título e valor de um parâmetro template de relatório.
    /// </summary>
    public class RelatorioParametroTemplateValor
    {
        #region Construtor

        /// <summary>
        /// Construtor com parâmetro para ser utilizado pelo Factory
        /// </summary>
        /// <param name="titulo">Título</param>
        /// <param name="valor">Valor</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelatorioParametroTemplateValor(string titulo, string valor)
        {
            // Title and value are stored without checks, so either one may be null or empty.
            this.Titulo = titulo;
            this.Valor = valor;
        }

        #endregion

        #region Propriedades Principais

        /// <summary>
        /// Título dos dados de parâmetros de relatório
        /// </summary>
        public virtual string Titulo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Valor do parâmetro de relatório
        /// </summary>
        public virtual string Valor { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion

        #region Construtor Proxy ORM

        /// <summary>
        /// Construtor vazio para utilização do Proxy do mongo
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelatorioParametroTemplateValor() { }

        #endregion
    }
}
