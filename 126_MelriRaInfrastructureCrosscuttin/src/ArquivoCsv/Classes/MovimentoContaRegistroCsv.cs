/*
 * Represents one account-movement line for the CSV file, built through chained Com calls. Each
 * call sets a private field on the current instance and returns a fresh copy from Build. The copy
 * also carries the separator and the selected columns held by the base class, which is why Build
 * passes _separador and _propriedadesSelecionadas. The public properties are the column values:
 * text fields go through RemoverSeparador, the amount and the date are formatted here, and their
 * Description attributes supply the header text when PropriedadeCsv reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes
{
    public class MovimentoContaRegistroCsv : RegistroCsv<MovimentoContaRegistroCsv>
    {
        /// <summary>
        /// These hold the raw values as given to the Com methods; the formatted forms are produced
        /// only when the matching property is read.
        /// </summary>
        private string _origem;
        private string _historico;
        private string _descricao;
        private string _documento;
        private string _creditoDebito;
        private decimal _valor;
        private DateTime _data;

        /// <summary>
        /// Account, chart-of-accounts, cost-center, kind and person fields; each is read back
        /// through RemoverSeparador.
        /// </summary>
        private string _contaDescricao;
        private string _planoContaCodigo;
        private string _planoContaCodigoContabil;
        private string _planoContaDescricao;
        private string _planoContaTipo;
        private string _centroCustoCodigo;
        private string _centroCustoDescricao;
        private string _especie;
        private string _pessoaNome;
        private string _pessoaDocumento;

        /// <summary>
        /// Private, so Criar is the only entry point for outside code. Every field starts at its
        /// default: null text, zero amount and DateTime.MinValue.
        /// </summary>
        private MovimentoContaRegistroCsv()
        {
        }

        /// <summary>
        /// Used only by Build. The last two arguments go to the base constructor so the copy keeps
        /// the separator and the column selection.
        /// </summary>
        private MovimentoContaRegistroCsv(string origem, string historico, string descricao, string documento, string creditoDebito, decimal valor, DateTime data, string contaDescricao, string planoContaCodigo, string planoContaCodigoContabil, string planoContaDescricao, string planoContaTipo, string centroCustoCodigo, string centroCustoDescricao, string especie, string pessoaNome, string pessoaDocumento, char separador, IEnumerable<PropriedadeCsv> propriedadesSelecionadas)
            : base(separador, propriedadesSelecionadas)
        {
            _origem = origem;
            _historico = historico;
            _descricao = descricao;
            _documento = documento;
            _creditoDebito = creditoDebito;
            _valor = valor;
            _data = data;
            _contaDescricao = contaDescricao;
            _planoContaCodigo = planoContaCodigo;
            _planoContaCodigoContabil = planoContaCodigoContabil;
            _planoContaDescricao = planoContaDescricao;
            _planoContaTipo = planoContaTipo;
            _centroCustoCodigo = centroCustoCodigo;
            _centroCustoDescricao = centroCustoDescricao;
            _especie = especie;
            _pessoaNome = pessoaNome;
            _pessoaDocumento = pessoaDocumento;
        }

        /// <summary>
        /// Has no Description attribute, so a PropriedadeCsv built from this property uses the name
        /// "Origem" as its header text.
        /// </summary>
        public string Origem
        {
            get { return RemoverSeparador(_origem); }
        }

        /// <summary>
        /// This Description text becomes the column header when PropriedadeCsv is built from this
        /// property.
        /// </summary>
        [Description("Histórico")]
        public string Historico
        {
            get { return RemoverSeparador(_historico); }
        }

        [Description("Descrição")]
        public string Descricao
        {
            get { return RemoverSeparador(_descricao); }
        }

        public string Documento
        {
            get { return RemoverSeparador(_documento); }
        }

        [Description("Indicador de crédito/débito")]
        public string CreditoDebito
        {
            get { return RemoverSeparador(_creditoDebito); }
        }

        /// <summary>
        /// Not passed through RemoverSeparador. Commas in the helper's output are turned into
        /// periods, so a comma decimal mark appears as '.'. With no Description attribute, the name
        /// Valor is the header.
        /// </summary>
        public string Valor
        {
            get { return HelperDecimal.FormatarCampoValor(_valor, 2, 0, false).Replace(',', '.'); }
        }

        /// <summary>
        /// Also skips RemoverSeparador. In a .NET custom format '/' stands for the current
        /// culture's date separator, so the output follows that culture. An unset _data is
        /// DateTime.MinValue and prints as such.
        /// </summary>
        public string Data
        {
            get { return _data.ToString("dd/MM/yyyy"); }
        }

        [Description("Descrição da conta")]
        public string ContaDescricao
        {
            get { return RemoverSeparador(_contaDescricao); }
        }

        [Description("Código do plano de conta")]
        public string PlanoContaCodigo
        {
            get { return RemoverSeparador(_planoContaCodigo); }
        }

        [Description("Código contábil do plano de conta")]
        public string PlanoContaCodigoContabil
        {
            get { return RemoverSeparador(_planoContaCodigoContabil); }
        }

        [Description("Descrição do plano de conta")]
        public string PlanoContaDescricao
        {
            get { return RemoverSeparador(_planoContaDescricao); }
        }

        [Description("Tipo do plano de conta")]
        public string PlanoContaTipo
        {
            get { return RemoverSeparador(_planoContaTipo); }
        }

        [Description("Código do centro de custo")]
        public string CentroCustoCodigo
        {
            get { return RemoverSeparador(_centroCustoCodigo); }
        }

        [Description("Descrição do centro de custo")]
        public string CentroCustoDescricao
        {
            get { return RemoverSeparador(_centroCustoDescricao); }
        }

        [Description("Espécie")]
        public string Especie
        {
            get { return RemoverSeparador(_especie); }
        }

        [Description("Nome da pessoa")]
        public string PessoaNome
        {
            get { return RemoverSeparador(_pessoaNome); }
        }

        [Description("Documento da pessoa")]
        public string PessoaDocumento
        {
            get { return RemoverSeparador(_pessoaDocumento); }
        }

        /// <summary>
        /// Returns an empty record; values are added with the Com methods below.
        /// </summary>
        public static MovimentoContaRegistroCsv Criar()
        {
            return new MovimentoContaRegistroCsv();
        }

        /// <summary>
        /// Creates a new record from the current field values plus the base-class separator and
        /// column list. The receiver is not reset and keeps the change made by the calling Com
        /// method.
        /// </summary>
        protected override MovimentoContaRegistroCsv Build()
        {
            return new MovimentoContaRegistroCsv(_origem, _historico, _descricao, _documento, _creditoDebito, _valor, _data, _contaDescricao, _planoContaCodigo, _planoContaCodigoContabil, _planoContaDescricao, _planoContaTipo, _centroCustoCodigo, _centroCustoDescricao, _especie, _pessoaNome, _pessoaDocumento, _separador, _propriedadesSelecionadas);
        }

        /// <summary>
        /// Each Com method changes this instance first and then returns a copy. A record that is
        /// kept and reused after a chain therefore also holds the latest values.
        /// </summary>
        public MovimentoContaRegistroCsv ComOrigem(string origem)
        {
            _origem = origem;
            return Build();
        }

        public MovimentoContaRegistroCsv ComHistorico(string historico)
        {
            _historico = historico;
            return Build();
        }

        public MovimentoContaRegistroCsv ComDescricao(string descricao)
        {
            _descricao = descricao;
            return Build();
        }

        public MovimentoContaRegistroCsv ComDocumento(string documento)
        {
            _documento = documento;
            return Build();
        }

        public MovimentoContaRegistroCsv ComCreditoDebito(string creditodebito)
        {
            _creditoDebito = creditodebito;
            return Build();
        }

        /// <summary>
        /// Stored unformatted; the text layout is produced only when Valor is read.
        /// </summary>
        public MovimentoContaRegistroCsv ComValor(decimal valor)
        {
            _valor = valor;
            return Build();
        }

        /// <summary>
        /// Only day, month and year reach the line, because Data formats with the dd/MM/yyyy
        /// pattern.
        /// </summary>
        public MovimentoContaRegistroCsv ComData(DateTime data)
        {
            _data = data;
            return Build();
        }

        public MovimentoContaRegistroCsv ComContaDescricao(string contadescricao)
        {
            _contaDescricao = contadescricao;
            return Build();
        }

        public MovimentoContaRegistroCsv ComPlanoContaCodigo(string planocontacodigo)
        {
            _planoContaCodigo = planocontacodigo;
            return Build();
        }

        public MovimentoContaRegistroCsv ComPlanoContaCodigoContabil(string planocontacodigocontabil)
        {
            _planoContaCodigoContabil = planocontacodigocontabil;
            return Build();
        }

        public MovimentoContaRegistroCsv ComPlanoContaDescricao(string planocontadescricao)
        {
            _planoContaDescricao = planocontadescricao;
            return Build();
        }

        public MovimentoContaRegistroCsv ComPlanoContaTipo(string planocontatipo)
        {
            _planoContaTipo = planocontatipo;
            return Build();
        }

        public MovimentoContaRegistroCsv ComCentroCustoCodigo(string centrocustocodigo)
        {
            _centroCustoCodigo = centrocustocodigo;
            return Build();
        }

        public MovimentoContaRegistroCsv ComCentroCustoDescricao(string centrocustodescricao)
        {
            _centroCustoDescricao = centrocustodescricao;
            return Build();
        }

        public MovimentoContaRegistroCsv ComEspecie(string especie)
        {
            _especie = especie;
            return Build();
        }

        public MovimentoContaRegistroCsv ComPessoaNome(string pessoanome)
        {
            _pessoaNome = pessoanome;
            return Build();
        }

        public MovimentoContaRegistroCsv ComPessoaDocumento(string pessoadocumento)
        {
            _pessoaDocumento = pessoadocumento;
            return Build();
        }
    }
}
