/*
 * Serves a Nancy site's home, menu and about pages plus a forms-authentication login and logout.
 * Each GET route sets the page background and title on ViewBag, fills the inherited Model and
 * renders a view.
 */
namespace CardapioService.Modules
{
    using System.Linq;
    using CardapioService.Mappers;
    using CardapioService.Models;
    using CardapioService.Repositories;
    using Nancy;
    using Nancy.Authentication.Forms;
    using Nancy.Extensions;

    public class MainModule : BaseModule
    {
        /// <summary>
        /// All routes are registered here, and the two repositories go to the base class.
        /// </summary>
        public MainModule(IConfiguracaoRepository configuracaoService, IEmitenteRepository emitenteRepository, ICardapioRepository cardapioRepository) : base(configuracaoService, emitenteRepository)
        {
            Get("/", args =>
            {
                ViewBag.Fundo = "FundoInicial";
                ViewBag.Titulo = "Cardápio";
                return View["home/index", Model];
            });

            Get("/cardapio", args =>
            {
                ViewBag.Fundo = "FundoCardapio";
                ViewBag.Titulo = $"{Emitente?.Fantasia} - Cardápio";

                var lancamentos = cardapioRepository.Obter(Emitente.Id);

                Model.Cardapios = lancamentos;
                // Gives the menu view a flag so it can handle an empty list.
                Model.TemCardapio = lancamentos.Any();

                return View["home/cardapio", Model];
            });

            Get("/sobre", args =>
            {
                ViewBag.Fundo = "FundoInicial";
                ViewBag.Titulo = $"{Emitente?.Fantasia} - Sobre";

                return View["home/sobre", Model];
            });


            Get("/login", args =>
            {
                ViewBag.Titulo = $"{Emitente?.Fantasia} - Configuração";

                // Erro is true only when the query carries "error", which the failed POST below
                // adds.
                Model.Login = new LoginModel
                {
                    Erro = Request.Query["error"].HasValue,
                    ReturnUrl = Request.Url
                };

                return View["user/login", Model];
            });

            Post("/login", args =>
            {
                // A null result means the credentials were rejected.
                var usuario = UsuarioMapper.ValidateUser((string)Request.Form["Username"], (string)Request.Form["Password"]);

                if (usuario != null)
                {
                    return this.LoginAndRedirect(usuario.Value, fallbackRedirectUrl: "/");
                }

                // A failed attempt comes back to GET /login with the error flag and the typed
                // username in the query.
                return Context.GetRedirect("~/login?error=true&username=" + (string)Request.Form["Username"]);
            });

            Get("/logout", args => {
                // Signs the user out and sends them to the site root.
                return this.LogoutAndRedirect("/");
            });
        }
    }
}
