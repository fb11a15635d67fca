/*
 * Sets the tax regime on the stored issuer (Emitente). It asks the application service for the
 * regime and stops if it is NaoInformado. Otherwise it looks up the first Pessoa that is an
 * Emitente, converts the regime through RegimeTributarioProjection, and sends the entity to the
 * write repository.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Projections.Pessoas;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace TalriBex.Framework.Services
{
    using System.Threading.Tasks;
    using TalriBex.Framework.Models.Enums.Pessoa;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

    public class MontarEmitenteService : IMontarEmitenteService
    {
        private readonly IEmitenteAppService _emitenteAppService;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IRepositoryWrite<Pessoa> _pessoaRepositoryWrite;

        public MontarEmitenteService(IEmitenteAppService emitenteAppService, 
            IRepositoryRead<Pessoa> pessoaRepositoryRead, 
            IRepositoryWrite<Pessoa> pessoaRepositoryWrite)
        {
            _emitenteAppService = emitenteAppService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
        }

        public async Task AtualizarRegimeTributarioEmitente()
        {
            var regimeTributario = await _emitenteAppService.ObterRegimeTributarioEmitente();

            // Returns before any repository read or update when no regime is given.
            if (regimeTributario == TipoRegimeTributario.NaoInformado) return;

            // The specification matches any Pessoa whose runtime type is Emitente. The as cast
            // yields null if FindOne returns nothing.
            var emitente = _pessoaRepositoryRead.FindOne(new DirectSpecification<Pessoa>(p => p is Emitente)) 
                           as Emitente;

            // The null-conditional skips setting the regime when no Emitente was found.
            emitente?.SetarRegimeTributario(RegimeTributarioProjection.RetornaRegimeTributario(regimeTributario));

            await _pessoaRepositoryWrite.UpdateAsync(emitente);
        }
    }
}
