/*
 * Method names written into Metodo's Nome attribute, in three groups: MF-e device operations,
 * VFP-e payment calls, and NFC-e service names.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class Metodos
    {
        public const string EnviarDadosVenda = "EnviarDadosVenda";
        public const string CancelarUltimaVenda = "CancelarUltimaVenda";
        public const string AtivarMfe = "AtivarMFe";
        public const string AssociarAssinatura = "AssociarAssinatura";
        public const string BloquearMfe = "BloquearMFe";
        public const string DesbloquearMfe = "DesbloquearMFe";
        public const string TrocarCodigoDeAtivacao = "TrocarCodigoDeAtivacao";
        public const string ConsultarStatusOperacional = "ConsultarStatusOperacional";

        /// <summary>
        /// VFP-e calls; Vfpe builds requests with VerificarStatusValidador, EnviarPagamento,
        /// EnviarStatusPagamento and RespostaFiscal.
        /// </summary>
        public const string VerificarStatusValidador = "VerificarStatusValidador";
        public const string EnviarPagamento = "EnviarPagamento";
        public const string EnviarStatusPagamento = "EnviarStatusPagamento";
        public const string RespostaFiscal = "RespostaFiscal";

        /// <summary>
        /// NFC-e names come in pairs, where each EmHomologacao constant is the H-prefixed form of
        /// the value just above it; for example, RecepcaoEvento pairs with HRecepcaoEvento.
        /// </summary>
        public const string ConsultarStatusServicoNfce = "NfeStatusServico2Soap12";
        public const string ConsultarStatusServicoEmHomologacaoNfce = "HNfeStatusServico2Soap12";
        public const string EmitirNfce = "NfeAutorizacaoLote12";
        public const string EmitirEmHomologacaoNfce = "HNfeAutorizacaoLote12";
        public const string CancelarNfce = "RecepcaoEvento";
        public const string CancelarEmHomologacaoNfce = "HRecepcaoEvento";
        public const string InutilizarNfce = "NfeInutilizacao2Soap12";
        public const string InutilizarEmHomologacaoNfce = "HNfeInutilizacao2Soap12";
    }
}
