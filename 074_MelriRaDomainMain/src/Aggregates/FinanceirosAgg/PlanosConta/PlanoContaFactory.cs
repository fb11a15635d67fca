/*
 * Builds PlanoConta instances through chained Setar calls. Each call stores one value and returns
 * the factory, so the calls can come in any order before Criar. Criar passes these values to the
 * PlanoConta constructor, together with the description, codes, active flag, version and Id that
 * the base factory holds.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta
{
    public class PlanoContaFactory : FactoryEntityTreeBase<PlanoContaFactory>
    {
        #region Scaffold

        /// <summary>
        /// Any field left unset keeps its C# default: strings are null, the type takes the default
        /// TipoPlanoConta value and the flags are false.
        /// </summary>
        private string _codigoContabil;
        private TipoPlanoConta _tipo;
        /// <summary>
        /// Defaults to false here, while a stored document with no value reads as true.
        /// </summary>
        private bool _visivelDre;
        private string _codigoHistoricoContabil;
        private string _descricaoHistoricoContabil;
        private bool _alertarNaoPermitidoParcelaManual;

        #endregion
        #region Métodos

        public virtual PlanoContaFactory SetarCodigoContabil(string codigoContabil)
        {
            _codigoContabil = codigoContabil;
            return this;
        }

        public virtual PlanoContaFactory SetarTipo(TipoPlanoConta tipoPlanoConta)
        {
            _tipo = tipoPlanoConta;
            return this;
        }

        public virtual PlanoContaFactory SetarVisivelDre(bool visivelDre)
        {
            _visivelDre = visivelDre;
            return this;
        }

        public virtual PlanoContaFactory SetarCodigoHistoricoContabil(string codigoHistoricoContabil)
        {
            _codigoHistoricoContabil = codigoHistoricoContabil;
            return this;
        }

        public virtual PlanoContaFactory SetarDescricaoHistoricoContabil(string descricaoHistoricoContabil)
        {
            _descricaoHistoricoContabil = descricaoHistoricoContabil;
            return this;
        }

        public virtual PlanoContaFactory SetarAlertarNaoPermitidoParcelaManual(bool alertarNaoPermitidoParcelaManual)
        {
            _alertarNaoPermitidoParcelaManual = alertarNaoPermitidoParcelaManual;
            return this;
        }

        /// <summary>
        /// Each call builds a new PlanoConta from the current values. The factory state is not
        /// cleared, so later calls reuse earlier settings.
        /// </summary>
        public virtual PlanoConta Criar()
        {
            return new PlanoConta(_descricao,
                _codigoContabil, _tipo, _visivelDre, _codigoHistoricoContabil, _descricaoHistoricoContabil,
                _alertarNaoPermitidoParcelaManual, _codigoUnico, _codigoUnicoAntecessor, Ativo, Versao, Id);
        }

        #endregion
    }
}
