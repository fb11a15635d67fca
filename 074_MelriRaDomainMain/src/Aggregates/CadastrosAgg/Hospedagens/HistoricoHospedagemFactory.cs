/*
 * Builds HistoricoHospedagem records through chained calls. Each Setar method stores one value in
 * a private field and returns the same factory, and Criar passes the nine stored values to the
 * HistoricoHospedagem constructor. Unset fields arrive as defaults, so a missing
 * SetarDataAlteração call gives DateTime.MinValue and missing flags give false. Criar does not
 * reset the fields, so values remain if the factory is reused.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    using Infrastructure.Crosscutting.Model.Hospedagens;
    using System;

    public class HistoricoHospedagemFactory : FactoryEntityBase<HistoricoHospedagemFactory>
    {
        private bool _novaHospedagem;
        private DateTime _dataAlteracao;
        private string _usuario;
        private SituacaoQuarto _novaSituacaoQuarto;
        private string _usuarioFaraLimpezaManutencao;
        private string _situacaoAntiga;
        private string _observacao;
        private string _titulo;
        private bool _isCheckOut;

        public virtual HistoricoHospedagemFactory SetarNovaHospedagem(bool novaHospedagem)
        {
            _novaHospedagem = novaHospedagem;
            return this;
        }

        public virtual HistoricoHospedagemFactory SetarDataAlteração(DateTime dataAlteracao)
        {
            _dataAlteracao = dataAlteracao;
            return this;
        }

        public virtual HistoricoHospedagemFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;
            return this;
        }

        /// <summary>
        /// Stores the situation that becomes SituacaoNova on the built record. The old situation is
        /// set separately, as text, through SetarSituacaoAntiga.
        /// </summary>
        public virtual HistoricoHospedagemFactory SetarStatusNovo(SituacaoQuarto novaSituacaoQuarto)
        {
            _novaSituacaoQuarto = novaSituacaoQuarto;
            return this;
        }

        public virtual HistoricoHospedagemFactory SetarUsuarioFaraLimpezaManutencao(string usuarioFaraLimpezaManutencao)
        {
            _usuarioFaraLimpezaManutencao = usuarioFaraLimpezaManutencao;
            return this;
        }

        public virtual HistoricoHospedagemFactory SetarSituacaoAntiga(string situacaoAntiga)
        {
            _situacaoAntiga = situacaoAntiga;
            return this;
        }

        public virtual HistoricoHospedagemFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        public virtual HistoricoHospedagemFactory SetarTitulo(string titulo)
        {
            _titulo = titulo;
            return this;
        }

        public virtual HistoricoHospedagemFactory SetarIsCheckOut(bool isCheckOut)
        {
            _isCheckOut = isCheckOut;
            return this;
        }

        public virtual HistoricoHospedagem Criar()
        {
            // The cleaning user is passed before the new situation to match the constructor. The
            // old situation, observation and title are all strings, so swapping any two of them
            // would still compile and quietly move values between properties.
            var historico = new HistoricoHospedagem(_novaHospedagem, _dataAlteracao, _usuario,
                                                    _usuarioFaraLimpezaManutencao, _novaSituacaoQuarto,
                                                    _situacaoAntiga, _observacao, _titulo, _isCheckOut);
            return historico;
        }
    }
}
