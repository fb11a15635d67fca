/*
 * Base Nancy module: before each request's route runs, it loads the configuration and the issuer
 * that configuration names, exposes both through protected fields and a fresh dynamic Model for
 * derived modules, and logs the time and request path. Both constructors register the same hook.
 */
using System;
using System.Dynamic;
using CardapioService.Models;
using CardapioService.Repositories;
using Nancy;

namespace CardapioService.Modules
{
    public class BaseModule : NancyModule
    {
        private readonly IConfiguracaoRepository _configuracaoRepository;
        private readonly IEmitenteRepository _emitenteRepository;

        /// <summary>
        /// Replaced with a new ExpandoObject on every request, so derived handlers see only values
        /// set during that request.
        /// </summary>
        protected dynamic Model;
        protected ConfiguracaoModel Configuracao;
        protected EmitenteModel Emitente;

        public BaseModule(IConfiguracaoRepository configuracaoRepository, IEmitenteRepository emitenteRepository)
        {
            _configuracaoRepository = configuracaoRepository;
            _emitenteRepository = emitenteRepository;

            SetupModelDefaults();
        }

        public BaseModule(IConfiguracaoRepository configuracaoRepository, IEmitenteRepository emitenteRepository, string modulepath) : base(modulepath)
        {
            _configuracaoRepository = configuracaoRepository;
            _emitenteRepository = emitenteRepository;

            SetupModelDefaults();
        }

        private void SetupModelDefaults()
        {
            Before += (ctx) => 
            {
                Model = new ExpandoObject();
                Configuracao = _configuracaoRepository.Obter();
                // Must follow the configuration load, because the issuer is looked up by
                // Configuracao.IdEmitente.
                Emitente = _emitenteRepository.Obter(Configuracao.IdEmitente);
                Model.Configuracao = Configuracao;
                Model.Emitente = Emitente;

                Console.WriteLine(String.Format("{0} {1}", DateTime.Now, ctx.Request.Path));
                // Returning null lets Nancy continue to the matched route; a non-null response
                // would be sent instead.
                return null;
            };
        }
    }
}
