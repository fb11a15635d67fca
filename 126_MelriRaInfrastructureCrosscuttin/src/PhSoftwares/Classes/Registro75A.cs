using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
    ///     Deve ser emitido para itens cadastrados com código de item diferente do código 'válido' para o ambiente 
    ///     de armazenamento da NF-e, código este obtido através do webservice index.php/nfe/consultaProduto.
    ///     Este registro é necessário somente quando o arquivo for emitido com o tipo EFD
    /// </summary>
    public class Registro75A : IRegistro
    {
        /// <summary>
        /// Reached only through Criar. Both codes start as null.
        /// </summary>
        private Registro75A()
        {

        }
        /// <summary>
        /// Used only by Build.
        /// </summary>
        private Registro75A(string codigoproprio, string codigoanterior)
        {
            CodigoProprio = codigoproprio;
            CodigoAnterior = codigoanterior;
        }
        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “75”.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "75";
            }
        }

        /// <summary>
        /// Caracter 02-057 : Código próprio
        ///     Código do produto em SimpaWEB de acordo com STM. Nele, inclui o nome do EA registrado no código
        ///     de ativação simpaWEB, o número do CNPJ do contribuinte, a chave do item no FormMAN e a chave do item no 
        ///     EA do contribuinte
        /// </summary>
        public string CodigoProprio { get; protected set; }

        /// <summary>
        /// Caracter 027-036 : Código 'original" do cadastro de ITENS - geralmente o campo "ITENS.CodItem"
        /// </summary>
        public string CodigoAnterior { get; protected set; }

        public static Registro75A Criar()
        {
            return new Registro75A();
        }

        /// <summary>
        /// The Com* methods change this instance and also return this copy.
        /// </summary>
        protected Registro75A Build()
        {
            return new Registro75A(CodigoProprio, CodigoAnterior);
        }

        public Registro75A ComCodigoProprio(string codigoproprio)
        {
            CodigoProprio = codigoproprio;
            return Build();
        }
        public Registro75A ComCodigoAnterior(string codigoanterior)
        {
            CodigoAnterior = codigoanterior;
            return Build();
        }

        /// <summary>
        /// Two codes of 60 positions each, padded with spaces, then 133 blanks. With the type this
        /// totals 255.
        /// </summary>
        public string ObterLinha()
        {
            // The written widths are 60, not the ranges named on the properties, so the positions
            // come from these widths.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarAlfanumerico(CodigoProprio, 60, true, ' ')
                 + Formatos.FormatarAlfanumerico(CodigoAnterior, 60, true, ' ')
                 + Formatos.FormatarAlfanumerico("", 133)
                 );
        }
    }
}
