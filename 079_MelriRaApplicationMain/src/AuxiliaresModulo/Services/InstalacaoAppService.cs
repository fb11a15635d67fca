/*
 * Checks that the installation is valid: it builds an Instalacao together with its BlackList from
 * the injected file, registry, hash and signature wrappers, then asserts on the two Validar
 * results. The Instalacao is built on the first Validar call and kept in a field, so later calls
 * on the same service reuse it.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Wrapper;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class InstalacaoAppService : IInstalacaoAppService
    {
        private readonly IFileIoWrapper _fileIoWrapper;
        private readonly IRegistroWindowsService _registroWindowsService;
        private readonly IHashWrapper _hashWrapper;
        private readonly IAssinaturaWrapper _assinaturaWrapper;
        /// <summary>
        /// Null until LerInstalacao first runs; after that it holds the one Instalacao this service
        /// checks.
        /// </summary>
        private Instalacao _instalacao;

        public InstalacaoAppService(IFileIoWrapper fileIoWrapper,
            IRegistroWindowsService registroWindowsService,
            IHashWrapper hashWrapper,
            IAssinaturaWrapper assinaturaWrapper)
        {
            AssertionConcern.AssertArgumentNotNull(fileIoWrapper, nameof(fileIoWrapper));
            AssertionConcern.AssertArgumentNotNull(registroWindowsService, nameof(registroWindowsService));
            AssertionConcern.AssertArgumentNotNull(hashWrapper, nameof(hashWrapper));
            AssertionConcern.AssertArgumentNotNull(assinaturaWrapper, nameof(assinaturaWrapper));

            _fileIoWrapper = fileIoWrapper;
            _registroWindowsService = registroWindowsService;
            _hashWrapper = hashWrapper;
            _assinaturaWrapper = assinaturaWrapper;
        }

        /// <summary>
        /// Asserts on the installation's own Validar first and on its BlackList's Validar second,
        /// each with its own Messages.exception_Invalida text.
        /// </summary>
        public void Validar()
        {
            LerInstalacao();

            AssertionConcern.AssertArgumentTrue(_instalacao.Validar(), string.Format(Messages.exception_Invalida, "de instalação"));
            AssertionConcern.AssertArgumentTrue(_instalacao.BlackList.Validar(), string.Format(Messages.exception_Invalida, "do arquivo de seriais"));
        }

        private void LerInstalacao()
        {
            // Later calls return at once, so the same Instalacao and BlackList objects are checked
            // again rather than rebuilt.
            if (_instalacao != null)
                return;

            // The BlackList gets the same file and hash wrappers that are passed to the
            // Instalacao.
            _instalacao = new Instalacao(new BlackList(_fileIoWrapper, _hashWrapper), _fileIoWrapper,
                _registroWindowsService, _hashWrapper, _assinaturaWrapper);
        }
    }
}
