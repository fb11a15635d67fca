/*
 * Holds the data for a prescription: note, issue date, veterinarian reference text, a
 * special-control flag and its medicine list. The full constructor copies each argument into its
 * property unchanged.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class Receituario
    {
        #region Propriedadades

        public virtual string Observacao { get; set; }

        public virtual System.DateTime DataEmissao { get; set; }

        public virtual string VeterinarioReferencia { get; set; }

        /// <summary>
        /// The list is held by reference and never copied or checked, so a null list or later
        /// changes to it by the caller carry over.
        /// </summary>
        public virtual IEnumerable<MedicamentoReceituario> MedicamentosReceituario { get; set; }

        public virtual bool ControleEspecial { get; set; }

        #endregion

        #region Construtores

        public Receituario()
        {
        }

        /// <summary>
        /// The parameter medicamentos fills MedicamentosReceituario.
        /// </summary>
        public Receituario(string observacao, System.DateTime dataEmissao, string veterinarioReferencia, IEnumerable<MedicamentoReceituario> medicamentos, bool controleEspecial)
        {
            Observacao = observacao;
            DataEmissao = dataEmissao;
            VeterinarioReferencia = veterinarioReferencia;
            MedicamentosReceituario = medicamentos;
            ControleEspecial = controleEspecial;
        }

        #endregion
    }
}
