/*
 * Abstract base for login-style screens, holding the user name and password as change-notifying
 * properties for binding, plus a padlock icon.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models.Icones;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public abstract class AcessoViewModel : NavigationBase
    {
        public string NomeUsuario
        {
            get { return GetProperty(() => NomeUsuario); }
            set { SetProperty(() => NomeUsuario, value); }
        }


        public string Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value); }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new Cadeado icon.
        /// </summary>
        public IIcone Cadeado => new Cadeado();

        protected AcessoViewModel() :base("")
        {
        }
    }
}
