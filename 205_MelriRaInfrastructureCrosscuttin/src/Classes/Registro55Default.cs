/*
 * Builds the fixed-width Sintegra line for record 55, whose fields describe a GNRE payment. The
 * fields are either set one by one or copied from another IRegistro55. Layout writes them in a
 * fixed order, each through a Formatos helper with its own width. Because Layout reads the
 * validating getters as it goes, building the line is also the step that records missing or
 * invalid values in the Erros collection inherited from Registro.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro55Default : Registro, IRegistro55
    {
        public Registro55Default()
        {
        }

        /// <summary>
        /// Copies every interface property. Reading them runs the source's own getters, so when the
        /// source is a Registro55Default, its checks add to the source's Erros, and a blank
        /// registration arrives here already as ISENTO.
        /// </summary>
        public Registro55Default(IRegistro55 registro55)
        {
            Cnpj = registro55.Cnpj;
            InscricaoEstadual = registro55.InscricaoEstadual;
            DataDaGnre = registro55.DataDaGnre;
            UnidadeDaFederacaoDoSubstituto = registro55.UnidadeDaFederacaoDoSubstituto;
            UnidadeDaFederacaoFavorecida = registro55.UnidadeDaFederacaoFavorecida;
            BancoGnre = registro55.BancoGnre;
            AgenciaGnre = registro55.AgenciaGnre;
            NumeroGnre = registro55.NumeroGnre;
            ValorGnre = registro55.ValorGnre;
            DataVencimento = registro55.DataVencimento;
            MesEAnoDeReferencia = registro55.MesEAnoDeReferencia;
            NumeroDoConvenioOuProtocoloMercadoria = registro55.NumeroDoConvenioOuProtocoloMercadoria;
        }

        /// <summary>
        /// Written first in Layout, as a two-position numeric field.
        /// </summary>
        public override string REG => "55";

        private string _cnpj;
        public string Cnpj
        {
            get
            {
                // The check runs on every read, so each read of an invalid value calls Erros.Add
                // again. The value is still returned and written unchanged, so the line is
                // produced even when it is invalid.
                if (!_cnpj.ValidarCpfCnpj())
                    Erros.Add("Campo CGC/MF inválido.");
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        private string _inscricaoEstadual;
        public string InscricaoEstadual
        {
            get
            {
                // A null, empty or whitespace-only registration falls back to the literal ISENTO,
                // so this column is never handed to the formatter blank.
                if (!string.IsNullOrWhiteSpace(_inscricaoEstadual))
                    return _inscricaoEstadual;
                return "ISENTO";
            }
            set { _inscricaoEstadual = value; }
        }

        private DateTime _dataDaGnre;
        public DateTime DataDaGnre
        {
            get
            {
                // An unassigned DateTime field holds DateTime.MinValue, so this flags a date that
                // was never set. The value is still returned and formatted afterwards.
                if (_dataDaGnre.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data da GNRE não foi informado.");
                return _dataDaGnre;
            }
            set { _dataDaGnre = value; }
        }

        public string UnidadeDaFederacaoDoSubstituto { get; set; }
        public string UnidadeDaFederacaoFavorecida { get; set; }
        public string BancoGnre { get; set; }
        public string AgenciaGnre { get; set; }
        public string NumeroGnre { get; set; }
        public decimal ValorGnre { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime MesEAnoDeReferencia { get; set; }
        public string NumeroDoConvenioOuProtocoloMercadoria { get; set; }

        /// <summary>
        /// The order and widths here define the column positions, so changing either shifts every
        /// later column. Only Cnpj, InscricaoEstadual and DataDaGnre carry getter checks; the other
        /// fields are formatted as given. MesEAnoDeReferencia keeps only month and year: month 3
        /// becomes 03 followed by the four year digits, six characters for a six-wide numeric
        /// field.
        /// </summary>
        public override string Layout()
        {
            return string.Empty +
                   Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(Cnpj, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(InscricaoEstadual, 14, true) +
                   Formatos.FormatarDataSintegra(DataDaGnre) +
                   Formatos.FormatarAlfanumericoSintegra(UnidadeDaFederacaoDoSubstituto, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(UnidadeDaFederacaoFavorecida, 2, true) +
                   Formatos.FormatarNumericoSintegra(BancoGnre, 3, true) +
                   Formatos.FormatarNumericoSintegra(AgenciaGnre, 4, true) +
                   Formatos.FormatarAlfanumericoSintegra(NumeroGnre, 20, true) +
                   Formatos.FormatarNumericoSintegra(ValorGnre, 13, 2, true) +
                   Formatos.FormatarDataSintegra(DataVencimento) +
                   Formatos.FormatarNumericoSintegra(MesEAnoDeReferencia.ToString("MMyyyy"), 6, true) +
                   Formatos.FormatarAlfanumericoSintegra(NumeroDoConvenioOuProtocoloMercadoria, 30, true);
        }
    }
}
