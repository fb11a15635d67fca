/*
 * Adds a CST record and a classification-code record to TributacaoBaseDto. Both start as null
 * objects, so reads return non-null values unless a caller assigns null.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI
{
    /// <summary>
    /// Lets DataContractSerializer accept an IPIDtoNull wherever an IPIDto is declared.
    /// </summary>
    [KnownType(typeof(IPIDtoNull))]
    public class IPIDto : TributacaoBaseDto
    {
		private CSTIPIDto cstIPI = new CSTIPIDtoNull();

        public virtual CSTIPIDto CstIPI
        {
            get => cstIPI;
            set => cstIPI = value;
        }

		
        private CodigoEnquadramentoIPIDto codigoEnquadramentoIPI = new CodigoEnquadramentoIPIDtoNull();

        public virtual CodigoEnquadramentoIPIDto CodigoEnquadramentoIPI
        {
            get => codigoEnquadramentoIPI;
            set => codigoEnquadramentoIPI= value;
        }

	}
}
