/*
 * Holds the object data of a movement: the registered Objeto, its defect, diagnosis, warranty flag
 * and end date, and custom fields. It also derives two display strings from that data. The main
 * constructor asserts the objeto, and the end date when a warranty is declared, before storing
 * anything. The text properties use HelperObject to check whether Objeto is a vehicle or serial
 * object and pick a plate or serial number accordingly.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ObjetoMovimentacao
    {
        #region Propriedades Públicas
        /// <summary>
        /// Data final da garantia
        /// </summary>
        public virtual DateTime DataFinalGarantia { get; protected set; }
        /// <summary>
        /// When true, the constructor requires DataFinalGarantia to be something other than
        /// DateTime.MinValue.
        /// </summary>
        public virtual bool PossuiGarantia { get; protected set; }

        

        /// <summary>
        /// Defeito do objeto
        /// </summary>
        public virtual string Defeito { get; protected set; }
        /// <summary>
        /// Diagnostico
        /// </summary>
        public virtual string Diagnostico { get; protected set; }

        /// <summary>
        /// Objeto
        /// </summary> 
        public virtual Objeto Objeto { get; protected set; }
        /// <summary>
        /// Campos Personalizados
        /// </summary>
        public virtual IEnumerable<ICampoPersonalizado> CamposPersonalizados { get; protected set; }
        #endregion
      
        /// <summary>
        /// Propriedade destinada a pegar as informações do objeto e do defeito.
        /// </summary>
        public virtual string ObjetoDefeitoToText
        {
            get
            {
                // Without a defect there is nothing to describe, so the whole text is empty even
                // when Objeto is set.
                if (Defeito.IsNullOrEmpty())
                    return string.Empty;

                var descricaoOrcObjeto = ((MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Objeto)Objeto).Descricao;

                // Placa and serial are each kept only when the conversion gives a non-null object;
                // otherwise they stay null and drop out below.
                var objetoVeiculo = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<ObjetoVeiculo>(Objeto);
                var placa = objetoVeiculo != null ? objetoVeiculo.Placa : null;

                var objetoSerial = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<ObjetoSerial>(Objeto);
                var serial = objetoSerial != null ? objetoSerial.Serial : null;

                // Blank values are filtered out before joining: placa "P1" alone gives "P1", both
                // give "P1 S1", and neither gives an empty string.
                var auxDescricao = string.Join(" ", new string[] { placa, serial }.Where(x => !string.IsNullOrWhiteSpace(x)));

                // With descricao "Notebook", serial "S1" and defeito "tela" this gives "Notebook -
                // S1: tela"; with no plate or serial it falls back to "Notebook: tela".
                if (auxDescricao.Trim() != "")
                    return string.Format("{0} - {1}: {2}", descricaoOrcObjeto, auxDescricao, Defeito);
                else
                    return string.Format("{0}: {1}", descricaoOrcObjeto, Defeito);
            }
        }

        /// <summary>
        /// Propriedade usada para buscar placa ou serial do obejto
        /// </summary>
        public virtual string PlacasSeriaisToText
        {
            get
            {
                var descricaoOrcObjeto = ((MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Objeto)Objeto).Descricao;

                // The vehicle check runs first, so a plate takes precedence over a serial. Unlike
                // ObjetoDefeitoToText, this text ignores Defeito, giving for example "Carro/P1".
                if (HelperObject.Is<ObjetoVeiculo>(Objeto))
                    return string.Format("{0}/{1}", descricaoOrcObjeto, MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<ObjetoVeiculo>(Objeto)?.Placa);                
                else if (HelperObject.Is<ObjetoSerial>(Objeto))
                    return string.Format("{0}/{1}", descricaoOrcObjeto, MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<ObjetoSerial>(Objeto)?.Serial);               
                else
                   return descricaoOrcObjeto;

            }
        }


        #region Construtor

        public ObjetoMovimentacao(DateTime dataFinalGarantia, string defeito, string diagnostico, Objeto objeto, IEnumerable<ICampoPersonalizado> camposPersonalizados, bool possuiGarantia)
        {
            AssertionConcern.AssertArgumentNotNull(objeto, string.Format(Messages.exception_NaoPodeSerNulo, "Objeto", GetType().Name));
            // The date is validated only when there is a warranty; otherwise any date, including
            // DateTime.MinValue, is stored unchecked.
            if (possuiGarantia)
                AssertionConcern.AssertArgumentTrue(!dataFinalGarantia.Equals(DateTime.MinValue), string.Format(Messages.exception_Invalido, "Data de garantia", GetType().Name));
            

            DataFinalGarantia = dataFinalGarantia;
            Defeito = defeito;
            Diagnostico = diagnostico;
            Objeto = objeto;
            CamposPersonalizados = camposPersonalizados;
            PossuiGarantia = possuiGarantia;
        }

        /// <summary>
        /// Leaves every property at its default (Objeto null, PossuiGarantia false,
        /// DataFinalGarantia DateTime.MinValue) without running either assertion.
        /// </summary>
        public ObjetoMovimentacao()
        {
        }
        #endregion
    }
}
