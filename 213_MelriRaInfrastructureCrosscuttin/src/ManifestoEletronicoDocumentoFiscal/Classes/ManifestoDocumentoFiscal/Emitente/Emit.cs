/*
 * Identification data written as CNPJ or CPF, IE, xNome, xFant and enderEmit elements. Setters
 * return this, so a chain started from Criar() fills one instance. The public parameterless
 * constructor lets callers and the XML serializer create the object directly.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Emitente
{
    public class Emit
    {
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "xFant")]
        public string Fantasia { get; set; }

        [XmlElement(ElementName = "enderEmit")]
       
        public EnderBase Endereco { get; set; }

        // Método para Criar o Builder da Classe
        public static Emit Criar()
        {
            return new Emit();
        }

        #region Métodos da Classe "Raiz" (Root)

        /// <summary>
        /// The length test runs on the result of RemoveCaracteresAlfanumerico, but the raw input is
        /// what gets stored. A value whose helper result is 14 characters long goes to Cnpj, and
        /// any other length goes to Cpf. The field that is not chosen keeps whatever value it
        /// already had.
        /// </summary>
        public Emit ComCpfCnpj(string cpfCnpj)
        {
            if (cpfCnpj.RemoveCaracteresAlfanumerico().Length == 14)
            {
                Cnpj = cpfCnpj;
            }
            else
            {
                Cpf = cpfCnpj;
            }
            return this;
        }

        public Emit ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Emit ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Emit ComFantasia(string fantasia)
        {
            Fantasia = HelperString.LimparEspacos(fantasia);
            return this;
        }

        public Emit ComEndereco(EnderBase endereco)
        {
            Endereco = endereco;
            return this;
        }

        #endregion Métodos da Classe "Raiz" (Root)

        // Construtor sem parâmetros para o Builder
        public Emit()
        {
        }
    }
}
