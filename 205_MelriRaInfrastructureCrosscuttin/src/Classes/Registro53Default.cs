using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    /// <summary>
    /// Nota Fiscal (modelos 1 e 1-A), Nota Fiscal / Conta de Energia Elétrica (modelo 6), Nota Fiscal de
    /// Serviço de Comunicação (modelo 21), Nota Fiscal de Serviço de Telecomunicação (modelo 22) e Nota
    /// Fiscal de Produtor (modelo 4) relativa a entradas com substituição tributária
    /// </summary>
    public class Registro53Default : Registro, IRegistro53
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public Registro53Default()
        {
        }

        /// <summary>
        /// Construtor que popula o registro com os dados de uma interface
        /// </summary>
        /// <param name="registro53"></param>
        public Registro53Default(IRegistro53 registro53)
        {
            // Copying invokes the source getters, so validation messages may be added to
            // registro53 and not to this instance.
            Cnpj = registro53.Cnpj;
            InscricaoEstadual = registro53.InscricaoEstadual;
            DataDeEmissaoRecebimento = registro53.DataDeEmissaoRecebimento;
            UnidadeDaFederacao = registro53.UnidadeDaFederacao;
            Modelo = registro53.Modelo;
            Serie = registro53.Serie;
            Numero = registro53.Numero;
            Cfop = registro53.Cfop;
            Emitente = registro53.Emitente;
            BaseCalculoIcmsSt = registro53.BaseCalculoIcmsSt;
            IcmsRetido = registro53.IcmsRetido;
            DespesasAcessorias = registro53.DespesasAcessorias;
            Situacao = registro53.Situacao;
            CodigoDaAntecipacao = registro53.CodigoDaAntecipacao;
        }

        /// <summary>
        /// Tipo do registro
        /// </summary>
        public override string REG { get { return "53"; } }

        /// <summary>
        /// The stored value is unchecked. The getter is where validation happens.
        /// </summary>
        private string _cnpj;
        /// <summary>
        /// Número de inscrição no CGC do estabelecimento (emitente, se emitida pelo próprio estabelecimento ou
        /// destinatário, se emitida por terceiros). Quan-do se tratar de operação realizada com não contribuinte ou
        /// com contribuinte eventual, devem ser informa-dos neste campo, respectivamente, os números zero ou
        /// 9999
        /// </summary>
        public string Cnpj
        {
            get
            {
                // The error is added on every read, so repeated reads give duplicate messages.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    Erros.Add("Campo CGC/MF inválido.");
                }

                // An invalid CNPJ is still returned and lands in the output line.
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        private string _inscricaoEstadual;
        /// <summary>
        /// Número de inscrição no INSC do estabelecimento. Quando for operação com não contribuinte ou com
        /// contribuinte eventual, deve ser informado o número "Zero" ou a expressão "ISENTO"
        /// </summary>
        public string InscricaoEstadual
        {
            get
            {
                // Any blank value is replaced by "ISENTO" on read only.
                if (!string.IsNullOrWhiteSpace(_inscricaoEstadual))
                {
                    return _inscricaoEstadual;
                }
                else
                {
                    return "ISENTO";
                }
            }
            set { _inscricaoEstadual = value; }
        }

        private DateTime _dataDeEmissaoRecebimento;
        /// <summary>
        /// Data da emis-são ou do recebimento da nota fiscal
        /// </summary>
        public DateTime DataDeEmissaoRecebimento
        {
            get
            {
                // A default DateTime of MinValue means the date was never set, and each read
                // records the error again.
                if (_dataDeEmissaoRecebimento.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data de emissão ou recebimento não foi informado.");
                }

                return _dataDeEmissaoRecebimento;
            }
            set { _dataDeEmissaoRecebimento = value; }
        }

        /// <summary>
        /// Unidade da Federação do produtor/emitente
        /// </summary>
        public string UnidadeDaFederacao { get; set; }

        /// <summary>
        ///Modelo conforme instruções complementares ao preenchimento do campo Modelo,
        ///Nota Técnicas: {6}
        /// </summary>
        public string Modelo { get; set; }

        /// <summary>
        /// Série da nota fiscal. Serão aceitos números de 0 até 999, segundo tabela ({7} Notas Técnicas: {4}).
        /// Se não houver numeração sequencial o campo será preenchido com ‘B’. Se não houver numeração
        /// sequencial o campo será preenchido com brancos
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Número da primeira via da nota fiscal. Serão aceitos números de 000.000 até 999.999. Se não
        /// houver numeração sequencial o campo será preenchido com brancos
        /// </summary>
        public long Numero { get; set; }

        /// <summary>
        /// C.F.O.P da nota fiscal, conforme tabela Cfop {1} Notas Técnicas: {5}
        /// </summary>
        public int Cfop { get; set; }

        /// <summary>
        /// E - Emissão própria
        /// I - Terceiros
        /// </summary>
        public EmitenteDoDocumentoFiscal Emitente { get; set; }

        /// <summary>
        /// Valor da base de cálculo de ICMS-ST retido na NF
        /// </summary>
        public decimal BaseCalculoIcmsSt { get; set; }

        /// <summary>
        /// Valor do ICMS-ST retido na NF
        /// </summary>
        public decimal IcmsRetido { get; set; }

        /// <summary>
        /// Somatória dos valores totais na nota fiscal inclusive as despesas acessórias cobradas e o Ipi destacado.
        /// Caso não tenha despesas acessórias e Ipi destacado, informar zeros
        /// </summary>
        public decimal DespesasAcessorias { get; set; }

        /// <summary>
        /// Situação da nota fiscal: “S” – Normal; “Z” – Cancelada obs.: considera-se nota fiscal cancelada aquela sem
        /// valor das Operações e Prestações e sem valor do ICMS (em relação às notas canceladas o contribuinte
        /// deve informar os seguintes campos com os respectivos zeros e brancos: DCCF: BCICMS, DESCPAC,
        /// IPI, ICMSRETIDO ; nos demais devem informar as informações requeridas no modelo 1)
        /// </summary>
        public SituacaoDaNotaFiscal Situacao { get; set; }

        /// <summary>
        /// Código que identifica o tipo de antecipação do recolhimento do imposto
        /// </summary>
        public CodigoDaAntecipacao CodigoDaAntecipacao { get; set; }

        /// <summary>
        /// Retorna o layout do SINTEGRA 
        /// </summary>
        /// <returns>String com o Layout</returns>
        public override string Layout()
        {
            // Field order and widths are fixed by the layout. After Situacao and
            // CodigoDaAntecipacao, each written as the one-character description from its enum
            // attribute, a 29-character blank filler ends the line. Removing it shortens the
            // record. Numero is trimmed to 6 characters before padding.
            return (string.Empty +
                    Formatos.FormatarNumericoSintegra(REG, 2, true) +
                    Formatos.FormatarNumericoSintegra(Cnpj, 14, true) +
                    Formatos.FormatarAlfanumericoSintegra(InscricaoEstadual, 14, true) +
                    Formatos.FormatarDataSintegra(DataDeEmissaoRecebimento) +
                    Formatos.FormatarAlfanumericoSintegra(UnidadeDaFederacao, 2, true) +
                    Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                    Formatos.FormatarAlfanumericoSintegra(Serie, 3, true) +
                    Formatos.FormatarNumericoSintegra(HelperString.CopiarTexto(Numero.ToString(CultureInfo.InvariantCulture), Enum.Sentido.Direita, 6), 6, true) +
                    Formatos.FormatarNumericoSintegra(Cfop, 4) +
                    Formatos.FormatarAlfanumericoSintegra(HelperEnum.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(Emitente), 1, true) +
                    Formatos.FormatarNumericoSintegra(BaseCalculoIcmsSt, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(IcmsRetido, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(DespesasAcessorias, 13, 2, true) +
                    Formatos.FormatarAlfanumericoSintegra(HelperEnum.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(Situacao), 1, true) +
                    Formatos.FormatarAlfanumericoSintegra(HelperEnum.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(CodigoDaAntecipacao), 1, true) +
                    Formatos.FormatarAlfanumericoSintegra(string.Empty, 29, true));
        }
    }
}
