/*
 * Farmácia Popular operations: each takes its request, the pharmacy user and the target
 * environment, and returns that step's own result type, namely the authorization, its
 * confirmation, the receipt confirmation or the reversal confirmation.
 */
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;
using MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente;
using ConfirmacaoEstorno = MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.ConfirmacaoEstorno;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
	public interface IFarmaciaPopularService
	{
		Autorizacao ExecutarSolicitacao(Solicitacao solicitacao, UsuarioFarmacia usuario, TipoAmbiente tipoAmbiente);
		ConfirmacaoAutorizacao ConfirmarAutorizacao(Confirmacao confirmacao, UsuarioFarmacia usuario, TipoAmbiente tipoAmbiente);
		ConfirmacaoRecebimento ConfirmarRecebimento(Recebimento recebimento, UsuarioFarmacia usuario, TipoAmbiente tipoAmbiente);
		ConfirmacaoEstorno ExecutarEstorno(Estorno estorno, UsuarioFarmacia usuario, TipoAmbiente tipoAmbiente);
	}
}
