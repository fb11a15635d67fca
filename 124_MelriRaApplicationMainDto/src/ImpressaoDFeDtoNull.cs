/*
 * Subtype in which each getter returns an empty string or a new PessoaDtoNull on every read.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto
{
    public class ImpressaoDFeDtoNull : ImpressaoDFeDto
    {        
        /// <summary>
        /// Only the getter is overridden, so the inherited setter still stores a value that reads
        /// never return.
        /// </summary>
        public override string DFe
        {
            get { return string.Empty; }            
        }

        public override string XmlEventoCancelamento
        {
            get { return string.Empty; }            
        }

        public override PessoaDto EmpresaDto
        {
            get { return new PessoaDtoNull(); }
        }
    }
}
