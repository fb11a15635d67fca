/*
 * Builds HistoricoLocacao entries step by step. Each Setar method stores one value in a private
 * property and returns the same factory, so calls can be chained. Criar then passes the stored
 * values to the entity's constructor in its parameter order. Any value that is not set stays at
 * its default.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes {
    public class HistoricoLocacaoFactory : FactoryEntityBase<HistoricoLocacaoFactory> {
        /// <summary>
        /// This flag becomes the entity's NovaLocacao through Criar.
        /// </summary>
        public virtual HistoricoLocacaoFactory SetarNovaHospedagem(bool novaHospedagem) {
            NovaHospedagem = novaHospedagem;
            return this;
        }

        public virtual HistoricoLocacaoFactory SetarDataAlteração(DateTime dataAlteracao) {
            DataAlteracao = dataAlteracao;
            return this;
        }

        public virtual HistoricoLocacaoFactory SetarUsuario(string usuario) {
            Usuario = usuario;
            return this;
        }

        public virtual HistoricoLocacaoFactory SetarStatusNovo(SituacaoLocacao novaSituacaoQuarto) {
            StatusNovo = novaSituacaoQuarto;
            return this;
        }

        public virtual HistoricoLocacaoFactory SetarSituacaoAntiga(string situacaoAntiga) {
            SituacaoAntiga = situacaoAntiga;
            return this;
        }

        public virtual HistoricoLocacaoFactory SetarObservacao(string observacao) {
            Observacao = observacao;
            return this;
        }
        
        public virtual HistoricoLocacaoFactory SetarTitulo(string titulo) {
            Titulo = titulo;
            return this;
        }

        /// <summary>
        /// Each call builds a new entity from the values stored at that moment. The factory keeps
        /// those values, so a reused factory carries earlier values into later entries unless they
        /// are set again.
        /// </summary>
        public virtual HistoricoLocacao Criar() {
            return new HistoricoLocacao(NovaHospedagem, DataAlteracao, Usuario, StatusNovo, SituacaoAntiga, Observacao, Titulo);
        }

        private bool NovaHospedagem { get; set; }

        private DateTime DataAlteracao { get; set; }

        private string Usuario { get; set; }

        private SituacaoLocacao StatusNovo { get; set; }

        private string SituacaoAntiga { get; set; }

        private string Observacao { get; set; }
        
        private string Titulo { get; set; }
    }
}
