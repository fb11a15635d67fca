/*
 * Reads user records from MongoDB and, for the lookups that return whole users, completes each
 * user's profiles before handing the user back. FindOne, both Find overloads and PorNome pass
 * their results through PreencherPerfis. PreencherPerfis loads the referenced companies, profiles
 * and company configurations in one batch per repository, then lets each user build its own
 * profiles with CriarPerfis. PorImpressaoDigitalId returns the stored record without filling its
 * profiles. ObterUsuariosImpressaoDigital reads only fingerprint ids and templates straight from
 * the collection.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class UsuarioRepositoryRead : RepositoryRead<UsuarioBase>, IUsuarioRepositoryRead
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        private readonly IRepositoryRead<Perfil> _perfilRepositoryRead;

        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public UsuarioRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryRead<Perfil> perfilRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _perfilRepositoryRead = perfilRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public override UsuarioBase FindOne(ISpecification<UsuarioBase> specification)
        {
            var usuario = base.FindOne(specification);
            if (!HelperObject.IsNull(usuario))
                return PreencherPerfis(new[] { usuario }).FirstOrDefault();
            return null;
        }

        public override async Task<IPage<UsuarioBase>> Find(ISpecification<UsuarioBase> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.None, Expression<System.Func<UsuarioBase, object>> pOrderBy = null)
        {
            var componentes = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            // Builds a new page from the requested pagina and tamanho and the filled list, not
            // from the page values the base query returned.
            return new Page<UsuarioBase>(pagina, tamanho, PreencherPerfis(componentes.Lista.ToArray()));
        }

        public override IEnumerable<UsuarioBase> Find(ISpecification<UsuarioBase> specification)
        {
            var lista = base.Find(specification);
            return PreencherPerfis(lista.ToArray());
        }

        /// <summary>
        /// Gathers references across all users, so each repository is queried once however many
        /// users are passed. Company references serve twice: matched by Id for emitentes and by
        /// EmpresaReferencia for configuracoes.
        /// </summary>
        private IEnumerable<UsuarioBase> PreencherPerfis(params UsuarioBase[] lista)
        {
            var emitentes = _pessoaRepositoryRead.GetIn(x => x.Id, lista.SelectMany(x => x.Perfis.Select(i => i.EmpresaReferencia)));
            var perfis = _perfilRepositoryRead.GetIn(x => x.Id, lista.SelectMany(x => x.Perfis.Select(i => i.PerfilReferencia)));
            var configuracoes = _configuracaoRepositoryRead.GetIn(x => x.EmpresaReferencia, lista.SelectMany(x => x.Perfis.Select(i => i.EmpresaReferencia)));

            // Select is deferred, so CriarPerfis runs only when the result is enumerated, and
            // again on each enumeration.
            return lista.Select(x => x.CriarPerfis(emitentes, perfis, configuracoes));
        }

        public UsuarioBase PorNome(string nome)
        {
            // Loads every active user and matches in memory, comparing each Acessos entry
            // case-insensitively, so "Admin" finds a user whose entry is "ADMIN"; nome must not be
            // null.
            var usuarioBase = GetByFields(x => x.Ativo).FirstOrDefault(x => x.Acessos.Any(y => string.Equals(y.ToLowerInvariant(), nome.ToLowerInvariant(), System.StringComparison.Ordinal)));
            if (usuarioBase != null)
                return PreencherPerfis(new[] { usuarioBase }).FirstOrDefault();
            return null;
        }
        public UsuarioBase PorImpressaoDigitalId(long impressaoDigitalId)
        {
            // Zero means no fingerprint is assigned, so no query is made.
            if (impressaoDigitalId == 0)
                return null;

            return GetByFields(x => x.Ativo, usuario => usuario.ImpressaoDigitalId.Equals(impressaoDigitalId)).FirstOrDefault();
        }

        public IDictionary<long, string> ObterUsuariosImpressaoDigital()
        {
            // Keeps only active users with a positive id and a stored template; two users with the
            // same id would make ToDictionary throw.
            return Collection.Find(x => x.Ativo && x.ImpressaoDigitalId > 0 && x.ImpressaoDigitalTemplate != null)
                .Project(usuario => new { usuario.ImpressaoDigitalId, usuario.ImpressaoDigitalTemplate })
                .ToList()
                .ToDictionary(x => x.ImpressaoDigitalId, x => x.ImpressaoDigitalTemplate);
        }
    }
}
