/*
 * Holds the animal data of a movement (atendimento, animal reference and name, and custom fields)
 * as a plain entity whose properties can be set only by its constructors or by subclasses.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class AnimalMovimentacao
    {
        #region Propriedades Públicas

        /// <summary>
        /// Atendimento
        /// </summary>
        public virtual string Atendimento { get; protected set; }

        /// <summary>
        /// Referência do animal
        /// </summary>
        public virtual string AnimalReferencia { get; protected set; }

        /// <summary>
        /// Nome do animal
        /// </summary>
        public virtual string AnimalNome { get; protected set; }
 
        /// <summary>
        /// Campos Personalizados
        /// </summary>
        public virtual IEnumerable<ICampoPersonalizado> CamposPersonalizados { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Stores the four arguments as given, with no validation, so null or empty values are
        /// accepted; the custom-field enumerable is kept by reference, not copied.
        /// </summary>
        public AnimalMovimentacao(string atendimento, string animalReferencia,string animalNome, IEnumerable<ICampoPersonalizado> camposPersonalizados)
        {
            Atendimento = atendimento;
            AnimalReferencia = animalReferencia;
            AnimalNome = animalNome;
            
            CamposPersonalizados = camposPersonalizados;
        }

        /// <summary>
        /// Leaves all four properties null; AnimalMovimentacaoFactory always uses the four-argument
        /// constructor instead.
        /// </summary>
        public AnimalMovimentacao()
        {
        }
        #endregion
    }
}
