/*
 * Builds collaborator history objects fluently: each Setar method stores one value and returns the
 * same factory so calls chain, and Criar<T> hands the five stored values to a constructor of the
 * requested subclass. Values never set stay at their field defaults, and stored values remain for
 * any later Criar call.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico {
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
    using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
    using System;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ColaboradorHistoricoFactory {

        private decimal _percentualComissao;
        private TipoComissao _comissao;
        private string _regiaoAtuacao;
        private BaseCalculoComissao _baseCalculoComissao;
        private bool _comissaoSubsidiada;

        public virtual ColaboradorHistoricoFactory SetarPercentualComissao(decimal percentualComissao) {
            _percentualComissao = percentualComissao;
            return this;
        }
        public virtual ColaboradorHistoricoFactory SetarTipoComissao(TipoComissao comissao) {
            _comissao = comissao;
            return this;
        }
        public virtual ColaboradorHistoricoFactory SetarRegiaoAtuacao(string regiaoAtuacao) {
            _regiaoAtuacao = regiaoAtuacao;
            return this;
        }
        public virtual ColaboradorHistoricoFactory SetarBaseCalculoComissao(BaseCalculoComissao baseCalculoComissao) {
            _baseCalculoComissao = baseCalculoComissao;
            return this;
        }
        public virtual ColaboradorHistoricoFactory SetarComissaoSubsidiada(bool comissaoSubsidiada) {
            _comissaoSubsidiada = comissaoSubsidiada;
            return this;
        }

        /// <summary>
        /// Activator.CreateInstance with arguments finds only public constructors, so T needs a
        /// public one taking (decimal, TipoComissao, string, BaseCalculoComissao, bool) in that
        /// order; a missing constructor or a failing assertion ends in the catch.
        /// </summary>
        public virtual T Criar<T>() where T : ColaboradorHistorico {
            try {
                return Activator.CreateInstance(typeof(T), _percentualComissao, _comissao, _regiaoAtuacao, _baseCalculoComissao, _comissaoSubsidiada) as T;
            }
            catch (Exception ex) {
                // The new Exception carries only the text from
                // HelperException.RetornarUltimaMensagemDaException, not the original exception's
                // type or an inner exception.
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(ex));
            }
        }
    }
}
