using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    /// <summary>
    /// Notas fiscais relativas a aquisições de mercadorias e serviços de comunicação pelos outros prestadores de
    /// serviços de comunicação, para que estes possam creditar-se do meio do imposto com que foram
    /// onerados pelo prestador (modelo 21); Notas de Entrada (fatura) emitida por ocasião da saída de energia
    /// elétrica com destino a consumidor declarado do mercado livre – ACL {15} (modelo 6). Importante, esses
    /// registros 54 devem ser apresentados para a SEFAZ de destino que contenham essas informações. Como
    /// opção de um contribuinte mineiro que recebe tributos da ACL em sua NF, ele poderá apresentar este
    /// registro 54. Essa nota fiscal de entrada da ACL deve ser apresentada de registros 50, mas não é obrigatorio,
    /// é de responsabilidade
    /// </summary>
    public class Registro54Default : Registro, IRegistro54
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public Registro54Default()
        {
        }

        /// <summary>
        /// Construtor que popula o registro com os dados de uma interface
        /// </summary>
        /// <param name="registro54"></param>
        public Registro54Default(IRegistro54 registro54)
        {
            // Source getters run while copying, so registro54 may collect the CNPJ error itself.
            Cnpj = registro54.Cnpj;
            Modelo = registro54.Modelo;
            Serie = registro54.Serie;
            Numero = registro54.Numero;
            Cfop = registro54.Cfop;
            Cst = registro54.Cst;
            NumeroDoItem = registro54.NumeroDoItem;
            CodigoDoProdutoOuServico = registro54.CodigoDoProdutoOuServico;
            Quantidade = registro54.Quantidade;
            ValorDoProduto = registro54.ValorDoProduto;
            ValorDoDescontoDespesaAcessoria = registro54.ValorDoDescontoDespesaAcessoria;
            BaseCalculoIcms = registro54.BaseCalculoIcms;
            BaseCalculoIcmsSt = registro54.BaseCalculoIcmsSt;
            ValorIpi = registro54.ValorIpi;
            AliquotaIcms = registro54.AliquotaIcms;
        }

        /// <summary>
        /// Tipo do registro
        /// </summary>
        public override string REG { get { return "54"; } }

        /// <summary>
        /// Checked on read in the getter, not when assigned.
        /// </summary>
        private string _cnpj;
        /// <summary>
        /// Número de inscrição no CNPJ do estabelecimento destinatá-rio (emissão própria) ou prestador (notas
        /// emitidas por terceiros)
        /// </summary>
        public string Cnpj
        {
            get
            {
                // The message is appended each time the property is read.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    Erros.Add("Campo CGC/MF inválido.");
                }

                // The value is returned unchanged even if validation failed.
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        /// <summary>
        /// Modelo conforme instruções complementares ao preenchimento do campo Modelo, {6} Notas Técnicas:
        /// {12}
        /// </summary>
        public string Modelo { get; set; }

        /// <summary>
        /// Série da nota fiscal. Serão aceitos números de 0 até 999, segundo tabela ({1} Notas Técnicas: {6}
        /// – somente o modelo 21, segundo nota técnica nº. 10/98). Se não houver numeração sequencial o
        /// campo será preenchido com brancos
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Número de primeira via da nota fiscal. Serão aceitos números de 000.000 até 999.999. Se não
        /// houver numeração sequencial o campo será preenchido com brancos
        /// </summary>
        public long Numero { get; set; }

        /// <summary>
        /// C.F.O.P da nota fiscal, conforme tabela Cfop {1} {5}
        /// </summary>
        public int Cfop { get; set; }

        /// <summary>
        /// Código de situação tribu-tária
        /// </summary>
        public int Cst { get; set; }

        /// <summary>
        /// Número serial do item na nota fiscal formado por três algarismos
        /// </summary>
        public int NumeroDoItem { get; set; }

        /// <summary>
        /// Tamanho do código do produto ou do serviço. Se a nota fiscal for preenchida, manualmente, deixar
        /// em branco
        /// </summary>
        public string CodigoDoProdutoOuServico { get; set; }

        /// <summary>
        /// Quantidade do produto ou serviço, segundo a unidade de medida adotada na nota fiscal
        /// </summary>
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Valor do produto ou do serviço, exclusive despesas acessórias e descontos comerciais
        /// </summary>
        public decimal ValorDoProduto { get; set; }

        /// <summary>
        /// Valor total do desconto e das despesas acessórias rateados por item de mercadoria
        /// </summary>
        public decimal ValorDoDescontoDespesaAcessoria { get; set; }

        /// <summary>
        /// Valor da base de cálculo do produto ou do serviço, para efeito de ICMS
        /// </summary>
        public decimal BaseCalculoIcms { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS por substituição do produto
        /// </summary>
        public decimal BaseCalculoIcmsSt { get; set; }

        /// <summary>
        /// Valor do IPI do produto ou do serviço
        /// </summary>
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// Alíquota do ICMS do produto ou serviço
        /// </summary>
        public decimal AliquotaIcms { get; set; }

        /// <summary>
        /// Retorna o layout do SINTEGRA 
        /// </summary>
        /// <returns>String com o Layout</returns>
        public override string Layout()
        {
            // When NumeroDoItem is between 990 and 999 inclusive, the CST (3 characters) and
            // product code (14 characters) columns are written as blanks, not numbers. Item 5 gets
            // CST zero-padded to 3, while item 991 gets spaces. The product code keeps its
            // rightmost 14 characters and is formatted with false as the last argument, unlike the
            // other alphanumeric fields. Quantidade uses 11 digits with 3 implied decimals, the
            // values use 12 with 2, and AliquotaIcms uses 4 with 2.
            return (string.Empty +
                    Formatos.FormatarNumericoSintegra(REG, 2, true) +
                    Formatos.FormatarNumericoSintegra(Cnpj, 14, true) +
                    Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                    Formatos.FormatarAlfanumericoSintegra(Serie, 3, true) +
                    Formatos.FormatarNumericoSintegra(HelperString.CopiarTexto(Numero.ToString(CultureInfo.InvariantCulture), Enum.Sentido.Direita, 6), 6, true) +
                    Formatos.FormatarNumericoSintegra(Cfop, 4) +
                    (NumeroDoItem >= 990 && NumeroDoItem <= 999 ? Formatos.FormatarAlfanumericoSintegra(string.Empty, 3, true) : Formatos.FormatarNumericoSintegra(Cst, 3)) +        
                    Formatos.FormatarNumericoSintegra(NumeroDoItem, 3) +
                    (NumeroDoItem >= 990 && NumeroDoItem <= 999 ? Formatos.FormatarAlfanumericoSintegra(string.Empty, 14, true) : Formatos.FormatarAlfanumericoSintegra(HelperString.CopiarTextoDaDireitaParaEsquerda(CodigoDoProdutoOuServico, 14), 14, false)) +
                    Formatos.FormatarNumericoSintegra(Quantidade, 11, 3, true) +
                    Formatos.FormatarNumericoSintegra(ValorDoProduto, 12, 2, true) +
                    Formatos.FormatarNumericoSintegra(ValorDoDescontoDespesaAcessoria, 12, 2, true) +
                    Formatos.FormatarNumericoSintegra(BaseCalculoIcms, 12, 2, true) +
                    Formatos.FormatarNumericoSintegra(BaseCalculoIcmsSt, 12, 2, true) +
                    Formatos.FormatarNumericoSintegra(ValorIpi, 12, 2, true) +
                    Formatos.FormatarNumericoSintegra(AliquotaIcms, 4, 2, true));
        }
    }
}
