using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsavel por montar os dados do emitente.
    /// </summary>
    public class EmitNfceFacade : EmitBaseFacade
    {
        /// <summary>
        /// Construtor da classe EmitNfceFacade.
        /// </summary>
        /// <param name="cNPJ">Recebe o cnpj do emitente.</param>
        /// <param name="nome">Recebe o nome do emitente.</param>
        /// <param name="fantasia">Recebe o nome fantasia do emitente.</param>
        /// <param name="enderecoEmitente">Recebe os dados do endereco emitente.</param>
        /// <param name="iE">Recebe a inscrição estadual do emitente.</param>
        /// <param name="iM">Recebe a inscrição municipal do emitente.</param>
        /// <param name="cNAE">Recebe o cnae do emitente.</param>
        /// <param name="cRT">Recebe o codigo regime tributaria do emitente.</param>
        /// <param name="suframa">Recebe o inscricao suframa do emitente.</param>
        public EmitNfceFacade(string cNPJ, string nome, string fantasia, IEnderEmitFacade enderecoEmitente, string iE, string iM, string cNAE, int cRT, string suframa) : base(cNPJ, nome, fantasia, enderecoEmitente, iE, iM, cNAE, cRT, suframa)
        {
        }
    }
}
