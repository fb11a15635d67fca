/*
 * Carries a DFe text, a cancellation-event XML string and a company PessoaDto together, with each
 * member overridable by ImpressaoDFeDtoNull.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto
{
    /// <summary>
    /// Lets a DataContractSerializer accept an ImpressaoDFeDtoNull wherever this type is declared.
    /// </summary>
    [KnownType(typeof(ImpressaoDFeDtoNull))]
    public class ImpressaoDFeDto
    {
        private string _dFe = string.Empty;
        private string _xmlEventoCancelamento = string.Empty;
        /// <summary>
        /// Unlike the two strings, this field starts as null.
        /// </summary>
        private PessoaDto _empresaDto;

        public virtual string DFe
        {
            get { return _dFe; }
            set { _dFe = value; }
        }
        public virtual string XmlEventoCancelamento
        {
            get { return _xmlEventoCancelamento; }
            set { _xmlEventoCancelamento = value; }
        }
        public virtual PessoaDto EmpresaDto
        {
            get { return _empresaDto; }
            set { _empresaDto = value; }
        }
    }
}
