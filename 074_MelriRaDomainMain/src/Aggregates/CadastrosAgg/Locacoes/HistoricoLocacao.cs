/*
 * Holds one entry in a rental's change history: whether it records a new rental, when and by whom
 * the change was made, the new situation as an enum value and the old one as text, plus a note and
 * a title.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes {
    public class HistoricoLocacao {
        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public HistoricoLocacao() {
        }

        /// <summary>
        /// Copies each argument into its property unchanged and without checks, so null strings
        /// stay null.
        /// </summary>
        public HistoricoLocacao(bool novaLocacao, 
                                DateTime dataAlteracao, 
                                string usuario, 
                                Infrastructure.Crosscutting.Model.Locacoes.SituacaoLocacao situacaoSituacaoNova, 
                                string situacaAntiga, 
                                string observacao,
                                string titulo) {
            NovaLocacao = novaLocacao;
            DataAlteracao = dataAlteracao;
            Usuario = usuario;
            SituacaoNova = situacaoSituacaoNova;
            SituacaoAntiga = situacaAntiga;
            Observacao = observacao;
            Titulo = titulo;
        }

        public virtual bool NovaLocacao { get; set; }

        public virtual DateTime DataAlteracao { get; set; }

        public virtual string Usuario { get; set; }

        public virtual Infrastructure.Crosscutting.Model.Locacoes.SituacaoLocacao SituacaoNova { get; set; }

        public virtual string SituacaoAntiga { get; set; }

        public virtual string Observacao { get; set; }

        public virtual string Titulo { get; set; }
    }
}
