/*
 * Accumulates the values of a Receituario through chained setters and builds it in Criar. Each
 * setter stores its argument and returns the same factory. Values left unset reach the constructor
 * as null, false or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class ReceituarioFactory : FactoryEntityBase<ReceituarioFactory>
    {
        protected string veterinarioReferencia;
        protected string observacao;
        protected DateTime dataEmissao;
        /// <summary>
        /// The field holds the caller's sequence itself rather than a copy. Changes the caller
        /// makes to that collection before Criar are therefore seen when Criar passes it to
        /// Receituario's constructor.
        /// </summary>
        protected IEnumerable<MedicamentoReceituario> medicamento;
        protected bool controleEspecial;

        public virtual ReceituarioFactory SetarObservacao(string observacao)
        {
            this.observacao = observacao;

            return this;
        }

        public virtual ReceituarioFactory SetarDataEmissao(DateTime dataEmissao)
        {
            this.dataEmissao = dataEmissao;

            return this;
        }

        public virtual ReceituarioFactory SetarVeterinarioReferencia(string veterinarioReferencia)
        {
            this.veterinarioReferencia = veterinarioReferencia;

            return this;
        }

        public virtual ReceituarioFactory SetarMedicamento(IEnumerable<MedicamentoReceituario> medicamento)
        {
            this.medicamento = medicamento;

            return this;        
        }

        public virtual ReceituarioFactory SetarControleEspecial(bool controleEspecial)
        {
            this.controleEspecial = controleEspecial;

            return this;
        }

        public virtual Receituario Criar()
        {
            // The arguments follow the constructor's order, which differs from the field order:
            // observacao comes first and veterinarioReferencia third.
            return new Receituario(
                this.observacao, 
                this.dataEmissao,
                this.veterinarioReferencia,  
                this.medicamento,
                this.controleEspecial);
        }
    }
}
