/*
 * Builds AnimalMovimentacao records through a fluent builder. Each Setar method stores one value
 * in a private field and returns the same factory, so calls can be chained in any order. Criar
 * then passes the stored values to the AnimalMovimentacao constructor.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class AnimalMovimentacaoFactory 
    {
        #region Propriedades Privadas

        /// <summary>
        /// Fields that are never set stay null and reach the entity as null, because Criar does no
        /// checking of its own.
        /// </summary>
        private string atendimento;
        private string animalReferencia;
        private string animalNome;
        private IEnumerable<ICampoPersonalizado> camposPersonalizados;

        #endregion
         
        #region Funções Públicas
       
        /// <summary>
        /// Seta o atendimento.
        /// </summary>
        public virtual AnimalMovimentacaoFactory SetarAtendimento(string atendimento)
        {
            this.atendimento = atendimento;
            return this;
        }

        /// <summary>
        /// Seta o nome do animal.
        /// </summary>
        public virtual AnimalMovimentacaoFactory SetarAnimalNome(string animalNome)
        {
            this.animalNome = animalNome;
            return this;
        }
        /// <summary>
        /// Seta a referência do animal.
        /// </summary>
        public virtual AnimalMovimentacaoFactory SetarAnimalReferencia(string animalReferencia)
        {
            this.animalReferencia = animalReferencia;
            return this;
        }

        public virtual AnimalMovimentacaoFactory SetarCamposPersonalizados(IEnumerable<ICampoPersonalizado> camposPersonalizados)
        {
            this.camposPersonalizados = camposPersonalizados;
            return this;
        }

        /// <summary>
        /// Reads the current field values on every call, so two calls yield two separate entities
        /// that share the same campos personalizados enumerable reference.
        /// </summary>
        public virtual AnimalMovimentacao Criar()
        {
            return new AnimalMovimentacao(atendimento, animalReferencia, animalNome, camposPersonalizados);
        }

        #endregion

    }
}
