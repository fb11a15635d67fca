/*
 * Declares boleto retrieval and generation, each returning a pair of two strings. Every member
 * takes the user identity and an imprimirCarne flag that defaults to false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IGerarBoletoDePagar
    {
        Task<KeyValuePair<string, string>> ObterBoletos(string movimentacaoReferencia,IUsuarioIdentity usuarioIdentity, bool imprimirCarne = false);
        /// <summary>
        /// Overload of ObterBoletos that takes the domain DocumentoFiscal directly instead of a
        /// movement reference.
        /// </summary>
        Task<KeyValuePair<string, string>> ObterBoletos(DocumentoFiscal documentoFiscal, IUsuarioIdentity usuarioIdentity, bool imprimirCarne = false);

        /// <summary>
        /// Takes the same inputs as the DocumentoFiscal overload above but is a separate generating
        /// member.
        /// </summary>
        Task<KeyValuePair<string, string>> GerarBoletosDePagar(DocumentoFiscal documentoFiscal,
            IUsuarioIdentity usuarioIdentity, bool imprimirCarne = false);
    }
}
