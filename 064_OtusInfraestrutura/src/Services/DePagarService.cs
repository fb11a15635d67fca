/*
 * Caches, per process and in static fields, whether the payment module is configured and
 * reachable, along with its accounts and its approved-bank list. Each public property first calls
 * Verificar, which reuses the cached values while the email, password and token in
 * DadosSistema.ConfiguracaoDto.Geral are unchanged and less than ten minutes have passed.
 * Otherwise it resets everything to empty defaults and queries IDePagarModuleService again through
 * DadosSistema.GetService().Canal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Cache por processo das informações da plataforma DePagar, para não
    /// disparar uma consulta a cada abertura de tela.
    /// </summary>
    public class DePagarService
    {
        /// <summary>
        /// A check with the same credentials is skipped within this window; a check made at minute
        /// 0 is reused by reads up to just before minute 10.
        /// </summary>
        private static readonly TimeSpan _intervaloEntreVerificacoes = TimeSpan.FromMinutes(10);

        /// <summary>
        /// Holds email|password|token from the last check; it starts null, and the formatted string
        /// never is, so the first read always queries.
        /// </summary>
        private static string _credenciaisVerificadas;
        private static DateTime _ultimaVerificacao;
        private static bool _configurado;
        private static bool _disponivel;
        /// <summary>
        /// Both start empty, so callers get empty collections rather than null before the first
        /// successful query.
        /// </summary>
        private static IEnumerable<ContasDto> _contas = new List<ContasDto>();
        private static BancosHomologadosResponse _bancosHomologados = SemBancosHomologados();

        public static bool Configurado { get { Verificar(); return _configurado; } }
        public static bool Disponivel { get { Verificar(); return _disponivel; } }
        public static IEnumerable<ContasDto> Contas { get { Verificar(); return _contas; } }
        public static BancosHomologadosResponse BancosHomologados { get { Verificar(); return _bancosHomologados; } }

        private static void Verificar()
        {
            var geralDto = DadosSistema.ConfiguracaoDto.Geral;
            var credenciais = string.Format("{0}|{1}|{2}", geralDto.EmailDePagar.Valor, geralDto.SenhaDePagar.Valor, geralDto.TokenDePagar.Valor);

            if (credenciais.Equals(_credenciaisVerificadas) && DateTime.Now.Subtract(_ultimaVerificacao) < _intervaloEntreVerificacoes)
                return;

            // Stamped before querying, so a failed query is also cached for the interval instead
            // of being retried on every property read.
            _credenciaisVerificadas = credenciais;
            _ultimaVerificacao = DateTime.Now;

            // Reset first, so an early return or exception leaves empty defaults rather than
            // results from earlier credentials.
            _configurado = false;
            _disponivel = false;
            _contas = new List<ContasDto>();
            _bancosHomologados = SemBancosHomologados();

            try
            {
                _configurado = DadosSistema.GetService().Canal<IDePagarModuleService, bool>(service => service.ConfiguracaoValida());
                if (!_configurado)
                    return;

                // Blocks on the task's Result; a null account list becomes an empty list.
                _contas = DadosSistema.GetService().Canal<IDePagarModuleService, Task<IEnumerable<ContasDto>>>(service => service.ObterBancos()).Result.ToListEmptyWhenNull();
                var homologados = DadosSistema.GetService().Canal<IDePagarModuleService, Task<BancosHomologadosResponse>>(service => service.ObterBancosHomologados()).Result;
                // Rebuilt so that a null integracoes list from the service becomes an empty one.
                _bancosHomologados = new BancosHomologadosResponse { integracoes = homologados?.integracoes.ToListEmptyWhenNull() };
                // Reached only when all three service calls succeed.
                _disponivel = true;
            }
            catch (Exception ex)
            {
                // On any failure, _configurado may already be true while _disponivel stays false
                // and the lists stay empty.
                ex.ShowLastException("Não foi possível consultar a plataforma DePagar. A emissão de boletos por ela ficará indisponível até que a configuração seja corrigida.");
            }
        }

        private static BancosHomologadosResponse SemBancosHomologados()
        {
            return new BancosHomologadosResponse { integracoes = new List<integracao>() };
        }
    }
}
