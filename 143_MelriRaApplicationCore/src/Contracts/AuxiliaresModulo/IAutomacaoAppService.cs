/*
 * Pairs monthly markers per company for report generation and for fiscal file generation. Each has
 * a check, a register and a remove call keyed by company reference, year and month, plus a getter
 * for the last generation date. It also sends a NotificacaoMensagemDto and answers, from a given
 * date, whether changes occurred for sale prices or for scale, query terminal and label files.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using System;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IAutomacaoAppService
    {
        bool JaGerouRelatoriosNoMes(string empresaReferencia, int ano, int mes);
        void RegistrarGeracaoRelatorios(string empresaReferencia, int ano, int mes);

        bool JaGerouArquivosFiscaisNoMes(string empresaReferencia, int ano, int mes);
        void RegistrarGeracaoArquivosFiscais(string empresaReferencia, int ano, int mes);

        void EnviarNotificacao(NotificacaoMensagemDto notificacao);

        DateTime ObterUltimaGeracaoRelatorios(string empresaReferencia);
        DateTime ObterUltimaGeracaoArquivosFiscais(string empresaReferencia);

        void RemoverGeracaoRelatoriosDoMes(string empresaReferencia, int ano, int mes);
        void RemoverGeracaoArquivosFiscaisDoMes(string empresaReferencia, int ano, int mes);

        bool HouveAlteracaoPrecoVendaDesde(DateTime data);

        /// <summary>
        /// These three checks take a price table id and the caller's identity.
        /// HouveAlteracaoPrecoVendaDesde takes only the date.
        /// </summary>
        bool HouveAlteracaoParaArquivoBalanca(DateTime desde, string idTabelaPreco, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity);
        bool HouveAlteracaoParaArquivoTerminalConsulta(DateTime desde, string idTabelaPreco, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity);
        bool HouveAlteracaoParaArquivoEtiquetas(DateTime desde, string idTabelaPreco, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity);
    }
}
