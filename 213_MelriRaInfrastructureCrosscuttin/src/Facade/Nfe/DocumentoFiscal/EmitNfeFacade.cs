using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsavel por montar os dados do emitente.
    /// </summary>
    public class EmitNfeFacade : EmitBaseFacade
    {
        /// <summary>
        /// Construtor da classe EmitNfeFacade.
        /// </summary>
        /// <param name="cNPJ">Recebe o cnpj do emitente.</param>
        /// <param name="nome">Recebe o nome do emitente.</param>
        /// <param name="fantasia">Recebe o nome fantasia do emitente.</param>
        /// <param name="enderecoEmitente">Recebe os dados do endereco emitente.</param>
        /// <param name="iE">Recebe a inscrição estadual do emitente.</param>
        /// <param name="iM">Recebe a inscrição municipal do emitente.</param>
        /// <param name="cNAE">Recebe o cnae do emitente.</param>
        /// <param name="cRT">Recebe o codigo regime tributaria do emitente.</param>
        /// <param name="iEST">Recebe a inscricao estadual de substituicao tributaria do emitente.</param>
        /// <param name="suframa">Recebe o inscricao suframa do emitente.</param>
        public EmitNfeFacade(string cNPJ, string nome, string fantasia, IEnderEmitFacade enderecoEmitente, string iE, string iM, string cNAE, int cRT, string iEST, string suframa) : base(cNPJ, nome, fantasia, enderecoEmitente, iE, iM, cNAE, cRT, suframa)
        {
            // This runs after the base constructor has built Emit, so only IEST is added here. It
            // keeps the digits only, cut to 14, and an empty result becomes null.
            Emit.IEST = iEST.ApenasNumeros().CopiarTexto(0, 14).IsEmptyUseNull();
        }
    }
}
