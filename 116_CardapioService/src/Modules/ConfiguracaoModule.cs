/*
 * Serves the login-protected maintenance pages for the online menu. GET routes copy the pending
 * error state from ViewBag into the shared Model, set a page title and render a view. POST routes
 * read form fields, load the stored configuration, change only the fields that form covers, save
 * it and redirect to the panel. If a POST throws, the user is redirected back to the form it came
 * from.
 */
using CardapioService.Models;
using CardapioService.Repositories;
using Nancy.Responses;
using Nancy.Security;
using Nancy.Authentication.Forms;
using Nancy.Extensions;
using System;
using System.Linq;
using Nancy.Responses.Negotiation;

namespace CardapioService.Modules
{
    public class ConfiguracaoModule: BaseModule
    {
        /// <summary>
        /// Also passed to the base constructor, and kept here for use inside the route lambdas.
        /// </summary>
        private readonly IEmitenteRepository _emitenteRepository;

        public ConfiguracaoModule(IConfiguracaoRepository configuracaoRepository, IEmitenteRepository emitenteRepository) : base(configuracaoRepository, emitenteRepository, "/configuracao")
        {
            this._emitenteRepository = emitenteRepository;

            // Registered before any route, so Nancy rejects unauthenticated requests before any
            // handler below runs.
            this.RequiresAuthentication();

            Get("/", args =>
            {
                // Every GET page copies the error message and flag into Model so its view can show
                // a failure from an earlier request.
                Model.Error = ViewBag.Error;
                Model.OnError = (bool)ViewBag?.OnError;
                ViewBag.Titulo = "Painel de manutenção do cardápio online";
                
                return View["configuracao/index", Model];
            });

            Get("/servidor", args =>
            {
                Model.Error = ViewBag.Error;
                Model.OnError = (bool)ViewBag?.OnError;
                ViewBag.Titulo = "Configuração do servidor";
                
                return View["configuracao/servidor", Model];
            });

            Get("/templates", (args) =>
            {
                Model.Error = ViewBag.Error;
                Model.OnError = (bool)ViewBag?.OnError;
                ViewBag.Titulo = "Selecionar estilo do cardápio";
                
                return View["configuracao/templates", Model];
            });

            Get("/empresas", args =>
            {
                try
                {
                    Model.Error = ViewBag.Error;
                    Model.OnError = (bool)ViewBag?.OnError;
                    ViewBag.Titulo = "Selecionar empresa";
                    // The repository call sits inside the try so that a failure shows its message
                    // on the same page instead of ending the request with an error.
                    Model.Empresas = _emitenteRepository.Obter();
                }
                catch (Exception e)
                {
                    Model.Error = e.Message;
                    Model.OnError = true;
                }

                return View["configuracao/empresas", Model];
            });

            Get("/qrcode", args =>
            {
                Model.Error = ViewBag.Error;
                Model.OnError = (bool)ViewBag?.OnError;
                ViewBag.Titulo = "Gerar QR-Code";
                // Builds the address of an external QR image whose data is the server IP from the
                // stored configuration; the ampersand is HTML-escaped because the value is placed
                // into markup.
                ViewBag.SiteQrCode = $"https://api.qrserver.com/v1/create-qr-code/?data=http://{Configuracao.IpServidor}&amp;size=250x250";

                return View["configuracao/qrcode", Model];
            });

            // Signs the user out of forms authentication and sends them to the application root.
            Get("/logout", args => this.LogoutAndRedirect("~/"));

            Post("/servidor", args =>
            {
                try
                {
                    var ip = (string)Request.Form.Ip;

                    //Salvar configuração
                    var config = configuracaoRepository.Obter();

                    config.IpServidor = ip;

                    configuracaoRepository.Salvar(config);

                    return Response.AsRedirect("/configuracao");
                }
                catch (Exception e)
                {
                    Model.Erro = true;
                    Model.ErroMensagem = e.Message;

                    return Context.GetRedirect("/configuracao/servidor");
                }                
            });

            Post("/templates", (args) =>
            {
                try
                {
                    var templateSelecionado = (string)Request.Form.Template;
                    var rodapeEmpresa = (string)Request.Form.Rodape;

                    var config = configuracaoRepository.Obter();

                    // The raw form strings for template and footer are wrapped in their model
                    // types before saving.
                    config.Template = new TemplateModel(templateSelecionado);
                    config.Rodape = new RodapeModel(rodapeEmpresa);

                    // If either checkbox value cannot be cast to bool, the exception goes to the
                    // catch and the user returns to the templates page.
                    config.VisualizarImagemCardapios = (bool)Request.Form.VisualizarImagemCardapios;
                    config.VisualizarImagemProdutos = (bool)Request.Form.VisualizarImagemProdutos;

                    configuracaoRepository.Salvar(config);

                    return Response.AsRedirect("/configuracao");
                }
                catch (Exception e)
                {
                    Model.Erro = true;
                    Model.ErroMensagem = e.Message;

                    return Context.GetRedirect("/configuracao/templates");
                }
            });

            Post("/empresas", (args) => 
            {
                try
                {
                    var emitente = (string)Request.Form.selecao_empresa;

                    var empresas = _emitenteRepository.Obter();

                    // True when no company has the submitted id, including when the list is empty.
                    // For example, with ids "1" and "2", a submitted "3" is rejected.
                    if (empresas.All(x => x.Id != emitente))
                    {
                        // Kept in Session so the message outlives the redirect to the next
                        // request.
                        Session["Error"] = "Empresa selecionada é inválida.";
                        return Context.GetRedirect("/configuracao/empresas");
                    }
                    
                    var config = configuracaoRepository.Obter();

                    config.IdEmitente = emitente;

                    configuracaoRepository.Salvar(config);

                    // The check above ran on this same list, so FirstOrDefault finds the chosen
                    // company here. The local copy is updated only after the configuration has
                    // been saved.
                    _emitenteRepository.AtualizarLocal(empresas.FirstOrDefault(x => x.Id == emitente));

                    return Response.AsRedirect("/configuracao");
                }
                catch (Exception e)
                {
                    Model.Erro = true;
                    Model.ErroMensagem = e.Message;

                    return Context.GetRedirect("/configuracao/empresas");
                }                
            });
        }
    }
}
