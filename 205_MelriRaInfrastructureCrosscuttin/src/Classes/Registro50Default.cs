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
    /// Nota Fiscal (modelo 1 e 1-A), Nota Fiscal/Conta de Energia Elétrica (modelo 6), Nota Fiscal de Serviço
    /// de Comunicação (modelo 21), Nota Fiscal de Serviço de Telecomunicação (modelo de 22) e Nota Fiscal de
    /// Produtor (modelo 4) relativas às operações e prestações próprias; Va-lores fiscais relativos às
    /// prestações de serviço de transporte {2} (apenas para a NFTS)
    /// </summary>
    public class Registro50Default : Registro, IRegistro50
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public Registro50Default()
        {
        }

        /// <summary>
        /// Construtor que popula o registro com os dados de uma interface
        /// </summary>
        /// <param name="registro50"></param>
        public Registro50Default(IRegistro50 registro50)
        {
            // Each assignment goes through this class's setters. Reading registro50's getters here
            // can add entries to that object's Erros list, for example on an invalid CNPJ or a
            // missing date, and not to this one.
            Cnpj = registro50.Cnpj;
            InscricaoEstadual = registro50.InscricaoEstadual;
            DataDeEmissaoOuRecebimento = registro50.DataDeEmissaoOuRecebimento;
            UnidadeDaFederacao = registro50.UnidadeDaFederacao;
            Modelo = registro50.Modelo;
            Serie = registro50.Serie;
            Numero = registro50.Numero;
            Cfop = registro50.Cfop;
            Emitente = registro50.Emitente;
            ValorTotal = registro50.ValorTotal;
            BaseDeCalculoDoIcms = registro50.BaseDeCalculoDoIcms;
            ValorDoIcms = registro50.ValorDoIcms;
            IsentaOuNaoTributada = registro50.IsentaOuNaoTributada;
            Outras = registro50.Outras;
            Aliquota = registro50.Aliquota;
            Situacao = registro50.Situacao;
        }

        /// <summary>
        /// Tipo do registro
        /// </summary>
        public override string REG { get { return "50"; } }

        /// <summary>
        /// The raw value is kept as given. Validation runs on read, not on write.
        /// </summary>
        private string _cnpj;
        /// <summary>
        /// Número de inscrição no CGC do estabelecimento (emitente, se emitida pelo próprio estabelecimento ou
        /// destinatário, se emitida por terceiros).Quan-do se tratar de operação realizada com não contribuinte ou
        /// com contribuinte eventual, devem ser informa-dos neste campo, respectivamente, os números zero ou
        /// 9999
        /// </summary>
        public string Cnpj
        {
            get
            {
                // Every read of Cnpj runs the validator and appends a message on failure. Layout
                // reads it once, but any other read adds a duplicate entry to Erros.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    Erros.Add("Campo CNPJ inválido.");
                }

                // The value is returned even when invalid, so Layout still writes it. Callers must
                // inspect Erros to know the line is faulty.
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        private string _inscricaoEstadual;
        /// <summary>
        /// Número de inscrição no INSC do estabelecimento.Quando for operação com não contribuinte ou com
        /// contribuinte eventual, deve ser informado o número "Zero" ou a expressão "ISENTO"
        /// </summary>
        public string InscricaoEstadual
        {
            get
            {
                // Null, empty or whitespace-only values are replaced by "ISENTO" on read. The
                // stored field stays unchanged.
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

        private DateTime _dataDeEmissaoOuRecebimento;
        /// <summary>
        /// Data da emissão ou do recebimento da nota fiscal
        /// </summary>
        public DateTime DataDeEmissaoOuRecebimento
        {
            get
            {
                // An unset DateTime defaults to MinValue, which is treated as "not informed". As
                // with Cnpj, each read re-adds the error.
                if (_dataDeEmissaoOuRecebimento.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data de emissão ou recebimento não foi informado.");
                }

                return _dataDeEmissaoOuRecebimento;
            }
            set { _dataDeEmissaoOuRecebimento = value; }
        }

        /// <summary>
        /// Unidade da Federação do produtor/emitente. “ISENTO” pdeeendo ser substituído por “MG” em caso de
        /// entrada faturada de produtor isento
        /// </summary>
        public string UnidadeDaFederacao { get; set; }

        /// <summary>
        /// Modelo conforme instruções complementares ao preenchimento do campo Modelo, [6] Notas Técnicas:
        /// {3}
        /// </summary>
        public string Modelo { get; set; }

        /// <summary>
        /// Série da nota fiscal. Serão aceitos números de 0 até 999, segundo tabela [6] Notas Técnicas: {4}. O
        /// campo será preenchido com brancos para igual a B. Se não houver numeração sequencial, o campo será
        /// preenchido com brancos
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Número da primeira via da nota fiscal.Serão aceitos números de 000.000 até 999.999. Se não houver
        /// numeração sequencial, o campo será preenchido com brancos
        /// </summary>
        public long Numero { get; set; }

        /// <summary>
        /// C.F.O.P da nota fiscal, conforme tabela Cfop Notas Técnicas:{5}
        /// </summary>
        public int Cfop { get; set; }

        /// <summary>
        /// E - Emissão própria I - Terceiros
        /// </summary>
        public EmitenteDoDocumentoFiscal Emitente { get; set; }

        /// <summary>
        /// Somatória dos valores totais de cada nota fiscal, inclusive as despesas acessórias cobradas, caso não
        /// sejam cobradas informar zeros
        /// </summary>
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Base de cálculo do ICMS obs.: não incluir alíquota de 0% e PDV diferente de 100% (o valor da parte do
        /// crédito fiscal contido na carga tributária deve ser claramente destacado em registros tipo 70 e 88,
        /// respectivamente, conforme a instrução complementar ao preenchimento do campo Tipo de Registro pág.
        /// 6)
        /// </summary>
        public decimal BaseDeCalculoDoIcms { get; set; }

        /// <summary>
        /// Valor do ICMS. obs.: não incluir Alíquota de 0%, PDV diferente de 100% e operações com ICMS substituído
        /// (o valor da parte do crédito fiscal contido na carga tributária deve ser claramente destacado em
        /// registros tipo 70 e 88, respectivamente, conforme a instrução complementar ao preenchimento do
        /// campo Tipo de Registro pág. 6)
        /// </summary>
        public decimal ValorDoIcms { get; set; }

        /// <summary>
        /// Valor das operações “Isentas ou Não-Tributadas” pelo ICMS. obs.: por definição, incluir alíquota = isento
        /// ou não tributada (o valor da parte do crédito fiscal contido na carga tributária deve ser claramente
        /// destacado em registros tipo 70 e 88, respectivamente, conforme a instrução complementar ao
        /// preenchimento do campo Tipo de Registro pág. 6)
        /// </summary>
        public decimal IsentaOuNaoTributada { get; set; }

        /// <summary>
        /// Valor das operações classificadas como “Outras” – pelo ICMS. obs.: por definição, incluir alíquota =
        /// outras (o valor da parte do crédito fiscal contido na carga tributária deve ser claramente destacado em
        /// registros tipo 70 e 88, respectivamente, conforme a instrução complementar ao preenchimento do
        /// campo Tipo de Registro pág. 6)
        /// </summary>
        public decimal Outras { get; set; }

        /// <summary>
        /// Alíquota do ICMS nas operações de saída ou prestações de serviço, nos demais casos deverão ser
        /// consideradas as alíquotas das operações de entrada (para energia elétrica acima de 300 kw, esse campo
        /// deverá ser 0 (zero)). obs.: para Nota de Saída Alíquota: “0” e PDV: “100” na “Base de Cálculo do Icms”
        /// não tem ICMS retido em substituição nos registros tipo 61
        /// </summary>
        public decimal Aliquota { get; set; }

        /// <summary>
        /// Situação da nota fiscal: “S” – Normal; “Z” – Cancelada obs.: considera-se nota fiscal cancelada aquela sem
        /// valor das Operações e Prestações e sem valor do ICMS (em relação às notas canceladas o contador deve
        /// apenas informar os campos D, E e H, com respectivos zero e em brancos, no mais deve informar os campos
        /// referentes ao modelo 1 dos registros 30, 50, 51, 53 e 54)
        /// </summary>
        public SituacaoDaNotaFiscal Situacao { get; set; }

        /// <summary>
        /// Retorna o layout do SINTEGRA 
        /// </summary>
        /// <returns>String com o Layout</returns>
        public override string Layout()
        {
            // Column order and widths must match the record layout, since any change shifts the
            // following columns. Numero is cut to 6 characters, copied left to right, before
            // zero-padding to 6. Monetary values use 13 digits with 2 implied decimals and
            // Aliquota uses 4 with 2, so 18.00 is written with its decimal digits and no
            // separator. Emitente and Situacao are written as the one-character description from
            // their enum attribute. Because Cnpj and the date are read here, calling Layout also
            // fills Erros.
            return (string.Empty +
                    Formatos.FormatarNumericoSintegra(REG, 2, true) +
                    Formatos.FormatarNumericoSintegra(Cnpj, 14, true) +
                    Formatos.FormatarAlfanumericoSintegra(InscricaoEstadual, 14, true) +
                    Formatos.FormatarDataSintegra(DataDeEmissaoOuRecebimento) +
                    Formatos.FormatarAlfanumericoSintegra(UnidadeDaFederacao, 2, true) +
                    Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                    Formatos.FormatarAlfanumericoSintegra(Serie, 3, true) +
                    Formatos.FormatarNumericoSintegra(HelperString.CopiarTexto(Numero.ToString(CultureInfo.InvariantCulture), Enum.Sentido.Direita, 6), 6, true) +
                    Formatos.FormatarNumericoSintegra(Cfop, 4) +
                    Formatos.FormatarAlfanumericoSintegra(HelperEnum.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(Emitente), 1, true) +
                    Formatos.FormatarNumericoSintegra(ValorTotal, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(BaseDeCalculoDoIcms, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(ValorDoIcms, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(IsentaOuNaoTributada, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(Outras, 13, 2, true) +
                    Formatos.FormatarNumericoSintegra(Aliquota, 4, 2, true) +
                    Formatos.FormatarAlfanumericoSintegra(HelperEnum.RetornarDescricaoPeloValor<Attribute.DescricaoAttribute>(Situacao), 1, true));
        }
    }
}
