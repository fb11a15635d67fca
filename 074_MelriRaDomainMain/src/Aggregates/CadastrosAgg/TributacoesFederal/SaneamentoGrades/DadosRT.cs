using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    /// <summary>
    /// Aggregate: VO (Value Object) - Entity
    /// Aggregate.Model: DadosRT
    /// </summary>
    public partial class DadosRT
    {
        #region Declaraçao de Propriedades

        /// <summary>
        /// Campo: periodos, Tipo: Lista
        /// </summary>
        public virtual IList<Periodo> periodos { get; protected set; }
        #endregion
        
        #region Funçoes

        /// <summary>
        /// Método de criação da entidade DadosRT
        /// </summary>
        /// <returns>DadosRT</returns>
        public static DadosRT Criar()
        {
            // The periodos list is not created here, so ObterChave must handle a null list.
            return new DadosRT();
        }

        #endregion

        #region Métodos Relacionados as propriedades

        /// <summary>
        /// Períodos
        //Alias: periodos
        /// </summary>
        /// <param name="periodos">IList<Periodo></param>
        /// <returns>DadosRT</returns>
        public virtual DadosRT ComPeriodos(IList<Periodo> periodos)
        {
            // The list reference itself is stored, not a copy. Later changes to the caller's list
            // change the key.
            this.periodos = periodos;

            return this;
        }
        #endregion

        #region Metodos da entidade
        /// <summary>
        /// Método para obter chave da entidade DadosRT
        /// </summary>
        public virtual string ObterChave()
        {
            // A null or empty list gives an empty key. Otherwise the period keys are joined in
            // list order with no separator, so reordering the periods changes the key. Each
            // element must be non-null, or its ObterChave call throws.
            var registros =  periodos.IsNotNull() && periodos.Any() ? periodos.Aggregate((string)null, (current, periodo) => current + periodo.ObterChave()) : string.Empty;

            // The interpolation turns the result into a string without adding any text.
            return $@"{registros}";
        }
        #endregion
        
        /// <summary>
        /// Construtor padrão de criação da entidade
        /// </summary>
        public DadosRT()
        {
            Principal();
        }
    }
}
