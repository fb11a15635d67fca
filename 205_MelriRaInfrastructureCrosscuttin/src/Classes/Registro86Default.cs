/*
 * Builds the fixed-width text line for a Sintegra type 86 record, which links an export register
 * to a product on a sender's invoice. Setters only store values. The two date getters and the
 * sender's CNPJ getter validate on read and append messages to the inherited Erros list; the
 * sender's state registration falls back to ISENTO when blank. Layout reads all of them in column
 * order, so building the line records any messages, while invalid values are still written.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro86Default : Registro, IRegistro86
    {
        #region Atributos

        private DateTime _dataDoRegistro;
        private string _cnpjDoRemetente;
        private string _inscricaoEstadualDoRemetente;
        private DateTime _dataDeEmissao;

        #endregion

        #region Operadores (Construtores)

        public Registro86Default()
        {
        }

        /// <summary>
        /// Copies each member through the setters without running checks here. Reading the source's
        /// validating getters may add messages to the source's own list, and a null argument throws
        /// NullReferenceException.
        /// </summary>
        public Registro86Default(IRegistro86 registro86)
        {
            DataDoRegistro = registro86.DataDoRegistro;
            CnpjDoRemetente = registro86.CnpjDoRemetente;
            InscricaoEstadualDoRemetente = registro86.InscricaoEstadualDoRemetente;
            DataDeEmissao = registro86.DataDeEmissao;
            RegistroDeExportacao = registro86.RegistroDeExportacao;
            UnidadeDaFederacao = registro86.UnidadeDaFederacao;
            NumeroDaNotaFiscal = registro86.NumeroDaNotaFiscal;
            Modelo = registro86.Modelo;
            Serie = registro86.Serie;
            CodigoDoProduto = registro86.CodigoDoProduto;
            Quantidade = registro86.Quantidade;
            ValorUnitarioDoProduto = registro86.ValorUnitarioDoProduto;
            ValorDoProduto = registro86.ValorDoProduto;
            Relacionamento = registro86.Relacionamento;
        }

        #endregion

        #region Metodos (public)

        public override string REG
        {
            get { return "86"; }
        }

        public string RegistroDeExportacao { get; set; }

        public DateTime DataDoRegistro
        {
            get
            {
                if (_dataDoRegistro.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data do registro não foi informado.");

                return _dataDoRegistro;
            }
            set { _dataDoRegistro = value; }
        }

        public string CnpjDoRemetente
        {
            get
            {
                // Checked on every read, including Layout's, so repeated layouts of an invalid
                // value add repeated messages.
                if (ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjDoRemetente) == false)
                    Erros.Add(@"Campo CNPJ/CPF inválido.");

                return _cnpjDoRemetente;
            }
            set { _cnpjDoRemetente = value; }
        }

        public string InscricaoEstadualDoRemetente
        {
            get
            {
                // Null, empty or whitespace input is reported as ISENTO, so the 14-character field
                // always holds text; the stored field is not changed.
                if (String.IsNullOrWhiteSpace(_inscricaoEstadualDoRemetente))
                    return "ISENTO";

                return _inscricaoEstadualDoRemetente;
            }
            set { _inscricaoEstadualDoRemetente = value; }
        }

        public string UnidadeDaFederacao { get; set; }
        public Int64 NumeroDaNotaFiscal { get; set; }

        public DateTime DataDeEmissao
        {
            get
            {
                // A default DateTime, or any time on its first day, is treated as not informed.
                if (_dataDeEmissao.Date == DateTime.MinValue.Date)
                    Erros.Add(@"Campo Data de emissão não foi informado.");

                return _dataDeEmissao;
            }
            set { _dataDeEmissao = value; }
        }

        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string CodigoDoProduto { get; set; }
        public Decimal Quantidade { get; set; }
        public Decimal ValorUnitarioDoProduto { get; set; }
        public Decimal ValorDoProduto { get; set; }
        public Int32 Relacionamento { get; set; }

        public override string Layout()
        {
            // NumeroDaNotaFiscal gets 6 positions, CodigoDoProduto 14, and Quantidade 11 with 3
            // decimals, while the unit and total values use 12 with 2 decimals. Relacionamento
            // takes 1 position and a 5-position blank filler ends the line. Every width is fixed,
            // so reordering or resizing a field moves all the later ones.
            return string.Empty + Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(RegistroDeExportacao, 12, true) +
                   Formatos.FormatarDataSintegra(DataDoRegistro) +
                   Formatos.FormatarNumericoSintegra(CnpjDoRemetente, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(InscricaoEstadualDoRemetente, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(UnidadeDaFederacao, 2, true) +
                   Formatos.FormatarNumericoSintegra(NumeroDaNotaFiscal, 6) +
                   Formatos.FormatarDataSintegra(DataDeEmissao) +
                   Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Serie, 3, true) +
                   Formatos.FormatarAlfanumericoSintegra(CodigoDoProduto, 14, true) +
                   Formatos.FormatarNumericoSintegra(Quantidade, 11, 3, true) +
                   Formatos.FormatarNumericoSintegra(ValorUnitarioDoProduto, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(ValorDoProduto, 12, 2, true) +
                   Formatos.FormatarNumericoSintegra(Relacionamento, 1) +
                   Formatos.FormatarAlfanumericoSintegra(string.Empty, 5, true);
        }

        #endregion
    }
}
