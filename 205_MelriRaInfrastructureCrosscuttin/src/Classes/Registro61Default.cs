/*
 * Builds the fixed-width Sintegra line for register type 61, a summary of documents of one model
 * issued on one date. The getters for issue date and model add messages to Erros when the value is
 * unset or not allowed. Layout reads those getters, so generating the line records any problems.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro61Default : Registro, IRegistro61
    {
        /// <summary>
        /// An unset DateTime equals DateTime.MinValue, which the DataDeEmissao getter treats as not
        /// informed.
        /// </summary>
        private DateTime _dataDeEmissao;
        private string _modelo;

        public Registro61Default()
        {
        }

        /// <summary>
        /// If the source is a Registro61Default, reading its DataDeEmissao and Modelo runs its
        /// checks, so any messages are added to the source, not to this copy.
        /// </summary>
        public Registro61Default(IRegistro61 registro61)
        {
            DataDeEmissao = registro61.DataDeEmissao;
            Modelo = registro61.Modelo;
            Serie = registro61.Serie;
            Subserie = registro61.Subserie;
            NumeroInicialDeOrdem = registro61.NumeroInicialDeOrdem;
            NumeroFinalDeOrdem = registro61.NumeroFinalDeOrdem;
            ValorTotal = registro61.ValorTotal;
            BaseDeCalculoIcms = registro61.BaseDeCalculoIcms;
            ValorDoIcms = registro61.ValorDoIcms;
            IsentaOuNaoTributadas = registro61.IsentaOuNaoTributadas;
            Outras = registro61.Outras;
            Aliquota = registro61.Aliquota;
        }

        public override string REG => "61";

        #region Propriedades
        public DateTime DataDeEmissao
        {
            get 
            {
                // Every read of an unset date adds a message, so reading it twice adds two
                // messages.
                if (_dataDeEmissao.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data de emissão não foi informado.");

                return _dataDeEmissao;
            }
            set => _dataDeEmissao = value;
        }
        public string Modelo 
        {
            get
            {
                // Both "2" and "02", and both "4" and "04", are accepted. Any other value, for
                // example "55", adds a message but is still returned.
                if (!_modelo.StringIn(new[] {"14", "15", "16", "13", "2", "4", "02", "04"}))
                    Erros.Add("Campo Código do modelo inválido para o registro.");

                return _modelo;
            }
            set => _modelo = value;
        }
        public string Serie { get; set; }
        public string Subserie { get; set; }
        public long NumeroInicialDeOrdem { get; set; }
        public long NumeroFinalDeOrdem { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal BaseDeCalculoIcms { get; set; }
        public decimal ValorDoIcms { get; set; }
        public decimal IsentaOuNaoTributadas { get; set; }
        public decimal Outras { get; set; }
        public decimal Aliquota { get; set; }
        #endregion
        #region Layout
        public override string Layout()
        {
            // After REG come two blank 14-character fields. The model is then written as a 2-wide
            // numeric field, and the line ends with a single blank character.
            return string.Empty + REG.FormatarNumericoSintegra(2, true) +
                                  string.Empty.FormatarAlfanumericoSintegra(14, true) +
                                  string.Empty.FormatarAlfanumericoSintegra(14, true) +
                                  DataDeEmissao.FormatarDataSintegra() +
                                  Modelo.FormatarNumericoSintegra(2, true) +
                                  Serie.FormatarAlfanumericoSintegra(3, true) +
                                  Subserie.FormatarAlfanumericoSintegra(2, true) +
                                  NumeroInicialDeOrdem.FormatarNumericoSintegra(6) +
                                  NumeroFinalDeOrdem.FormatarNumericoSintegra(6) +
                                  ValorTotal.FormatarNumericoSintegra(13, 2, true) +
                                  BaseDeCalculoIcms.FormatarNumericoSintegra(13, 2, true) +
                                  ValorDoIcms.FormatarNumericoSintegra(12, 2, true) +
                                  IsentaOuNaoTributadas.FormatarNumericoSintegra(13, 2, true) +
                                  Outras.FormatarNumericoSintegra(13, 2, true) +
                                  Aliquota.FormatarNumericoSintegra(4, 2, true) +
                                  string.Empty.FormatarAlfanumericoSintegra(1, true);
        }
        #endregion
    }
}
