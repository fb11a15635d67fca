/*
 * Builds ObjetoMovimentacao records through a fluent builder. Each Setar method stores one value
 * and returns the same factory for chaining. Criar hands all six stored values to the
 * ObjetoMovimentacao constructor, which is where the objeto and warranty-date checks run. Setter
 * order does not matter, but every value must be set before Criar is called.
 */
using System;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class ObjetoMovimentacaoFactory 
    {
        #region Propriedades Privadas

        /// <summary>
        /// Holds default(DateTime), which equals DateTime.MinValue, until SetarDataFinalGarantia is
        /// called; the entity constructor rejects exactly that value when possuiGarantia is true.
        /// </summary>
        private DateTime dataFinalGarantia;
        private string defeito;
        private string diagnostico;
        private CadastrosAgg.Objetos.Objeto objeto;
        private IEnumerable<ICampoPersonalizado> camposPersonalizados;
        /// <summary>
        /// Defaults to false, so a movement created without SetarPossuiGarantia skips the
        /// warranty-date check.
        /// </summary>
        private bool possuiGarantia;


        #endregion
         
        #region Funções Públicas
        /// <summary>
        /// Seta a data final de garantia.
        /// </summary>
        /// <param name="dataFinalGarantia"></param>
        /// <returns></returns>
        public virtual ObjetoMovimentacaoFactory SetarDataFinalGarantia(DateTime dataFinalGarantia)
        {
            this.dataFinalGarantia = dataFinalGarantia;
            return this;
        }
        /// <summary>
        /// Seta o defeito.
        /// </summary>
        /// <param name="defeito"></param>
        /// <returns></returns>
        public virtual ObjetoMovimentacaoFactory SetarDefeito(string defeito)
        {
            this.defeito = defeito;
            return this;
        }
        /// <summary>
        /// Seta o diagnostico.
        /// </summary>
        /// <param name="diagnostico"></param>
        /// <returns></returns>
        public virtual ObjetoMovimentacaoFactory SetarDiagnostico(string diagnostico)
        {
            this.diagnostico = diagnostico;
            return this;
        }
        /// <summary>
        /// Seta o objeto
        /// </summary>
        /// <param name="objeto"></param>
        /// <returns></returns>
        public virtual ObjetoMovimentacaoFactory SetarObjeto(CadastrosAgg.Objetos.Objeto objeto)
        {
            this.objeto = objeto;
            return this;
        }
        
        public virtual ObjetoMovimentacaoFactory SetarCamposPersonalizados(IEnumerable<ICampoPersonalizado> camposPersonalizados)
        {
            this.camposPersonalizados = camposPersonalizados;
            return this;
        }

        public virtual ObjetoMovimentacaoFactory SetarPossuiGarantia(bool possuiGarantia)
        {
            this.possuiGarantia = possuiGarantia;
            return this;
        }

        /// <summary>
        /// For example, SetarObjeto(o).SetarPossuiGarantia(true).Criar() with no
        /// SetarDataFinalGarantia call passes DateTime.MinValue and fails the constructor's date
        /// assertion; skipping SetarObjeto fails the objeto assertion whatever else is set.
        /// </summary>
        public virtual ObjetoMovimentacao Criar()
        {
            return new ObjetoMovimentacao(dataFinalGarantia, defeito, diagnostico, objeto, camposPersonalizados, possuiGarantia);
        }

        #endregion

    }
}
