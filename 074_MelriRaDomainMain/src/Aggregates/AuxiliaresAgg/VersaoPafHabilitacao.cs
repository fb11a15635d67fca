/*
 * Holds a version string and a registry service. Validar answers whether that version is accepted
 * by converting the string with ToInt and passing the number to VerificarVersaoDoPaf.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg
{
    public class VersaoPafHabilitacao
    {
        private readonly IRegistroWindowsService _registroWindowsService;
        private readonly string _versao;

        public VersaoPafHabilitacao(string versao, IRegistroWindowsService registroWindowsService)
        {
            _versao = versao;
            _registroWindowsService = registroWindowsService;
        }

        public virtual bool Validar()
        {
            return _registroWindowsService.VerificarVersaoDoPaf(_versao.ToInt());
        }

        #region Construtores adicionais para uso da ORM
        /// <summary>
        /// Leaves both fields null, so Validar can only be used on instances built with the
        /// two-argument constructor.
        /// </summary>
        public VersaoPafHabilitacao() { }
        #endregion
    }
}
