using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    /// <summary>
    /// Nota Fiscal de entradas e aquisições de serviço de comunicação {6} (modelo 21)
    /// </summary>
    public class Registro51Default : Registro, IRegistro51
    {
        /// <summary>
        ///  Construtor padrão
        /// </summary>
        public Registro51Default()
        {
        }

        /// <summary>
        /// Construtor que popula o registro com os dados de uma interface
        /// </summary>
        /// <param name="registro51"></param>
        public Registro51Default(IRegistro51 registro51)
        {
            // The source's getters run during copying, so registro51's own Erros can grow. The
            // values copied are the ones its getters return, which means a blank inscrição arrives
            // here as "ISENTO".
            Cnpj = registro51.Cnpj;
            InscricaoEstadual = registro51.InscricaoEstadual;
            DataDeEmissaoRecebimento = registro51.DataDeEmissaoRecebimento;
            UnidadeDaFederacao = registro51.UnidadeDaFederacao;
            Serie = registro51.Serie;
            Numero = registro51.Numero;
            Cfop = registro51.Cfop;
            ValorTotal = registro51.ValorTotal;
            ValorDoIpi = registro51.ValorDoIpi;
            IsentaOuNaoTributadaIpi = registro51.IsentaOuNaoTributadaIpi;
            OutrasIpi = registro51.OutrasIpi;
            Situacao = registro51.Situacao;
        }

        /// <summary>
        /// Tipo do registro
        /// </summary>
        public override string REG { get { return "51"; } }

        /// <summary>
        /// Validation happens on read in the getter, not when the value is set.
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
                // Each read appends "Campo CGC/MF inválido." again, so a second read duplicates
                // the message.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    Erros.Add("Campo CGC/MF inválido.");
                }

                // An invalid value is still returned and written to the line.
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        private string _inscricaoEstadual;
        /// <summary>
        /// Número de inscrição no INSC do estabelecimento ou quan-do for operação com não contribuinte ou com
        /// contribuinte eventual, deve ser informado o número "Zero" ou a expressão "ISENTO"
        /// </summary>
        public string InscricaoEstadual
        {
            get
            {
                // A blank or whitespace-only value is reported as "ISENTO" without changing the
                // stored field.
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
        /// Data da emissão ou do recebimento da nota fiscal
        /// </summary>
        public DateTime DataDeEmissaoRecebimento
        {
            get
            {
                // Only the date part is compared against MinValue. An unset DateTime therefore
                // counts as not informed.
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
        /// Série da nota fiscal. obs.: Serão aceitos números de 0 até 999, segundo tabela ({1} Notas Técnicas: {6}
        /// – somente o modelo 21, segundo nota técnica nº. 10/98). Se não houver numeração sequencial o
        /// campo será preenchido com brancos
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Número da primeira via da nota fiscal. Serão aceitos números de 000.000 até 999.999. Se não houver
        /// numeração sequencial o campo será preenchido com brancos
        /// </summary>
        public long Numero { get; set; }

        /// <summary>
        /// C.F.O.P da nota fiscal, conforme tabela Cfop {1} Notas Técnicas: {11}
        /// </summary>
        public int Cfop { get; set; }

        /// <summary>
        /// Somatória dos valores totais de cada na nota fiscal, inclusive as despesas acessórias cobradas e o Ipi
        /// destacado. Caso não tenha despesas acessórias e Ipi destacado, informar zeros
        /// </summary>
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Valor do imposto sobre produto industrializado
        /// </summary>
        public decimal ValorDoIpi { get; set; }

        /// <summary>
        /// Valor da operação “Isentas ou Não-Tributadas” pelo Ipi
        /// </summary>
        public decimal IsentaOuNaoTributadaIpi { get; set; }

        /// <summary>
        /// Valor da operação classificadas como “Outras” pelo Ipi
        /// </summary>
        public decimal OutrasIpi { get; set; }

        /// <summary>
        /// Situação da nota fiscal: “S” – Normal; “Z” – Cancelada obs.: considera-se nota fiscal cancelada aquela
        /// sem valor das Operações e Prestações, sem valor do IPI em relação às notas canceladas o contri-buinte
        /// deve informar os seguintes campos com os respectivos zeros e brancos D, E e H, nos demais
        /// campos devem ser informados as informações referentes ao modelo 1 dos registros 30, 50, 51, 53 e 54
        /// </summary>
        public SituacaoDaNotaFiscal Situacao { get; set; }

        /// <summary>
        /// Retorna o layout do SINTEGRA 
        /// </summary>
        /// <returns>String com o Layout</returns>
        public override string Layout()
        {
            // Unlike record 50, this layout has no Modelo or Emitente column. A 20-character blank
            // filler comes before Situacao, so the line length depends on keeping it there. Numero
            // is cut to 6 characters before padding. The four value fields are 13 digits with 2
            // implied decimals.
            return (string.Empty +
                    Formatos.FormatarNumericoSintegra(REG, 2, true) +
                    Formatos.FormatarNumericoSintegra(Cnpj, 14, true) +
                    Formatos.FormatarAlfanumericoSintegra(InscricaoEstadual, 14, true) +
                    Formatos.FormatarDataSintegra(DataDeEmissaoRecebimento) +
                    Formatos.FormatarAlfanumericoSintegra(UnidadeDaFederacao, 2, true) +
                    Formatos.FormatarAlfanumericoSintegra(Serie, 3, true) +
                    Formatos.FormatarNumericoSintegra(HelperString.CopiarTexto(Numero.ToString(CultureInfo.InvariantCulture), Enum.Sentido.Direita, 6), 6, true) +
                    Formatos.FormatarNumericoSintegra(Cfop, 4) +
                    Formatos.FormatarNumericoSintegra(ValorTotal, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(ValorDoIpi, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(IsentaOuNaoTributadaIpi, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(OutrasIpi, 13, 2, true) +
                    Formatos.FormatarAlfanumericoSintegra(string.Empty, 20, true) +
                    Formatos.FormatarAlfanumericoSintegra(HelperEnum.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(Situacao), 1, true));
        }
    }
}
