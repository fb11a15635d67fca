/*
 * Manages a user's favourite reports and saved report parameter templates, moving data between
 * DTOs and domain entities through projection helpers and paired read and write repositories.
 * Favourite operations first resolve the current user by user name, then filter favourites by that
 * user's id as a string. Template operations find existing templates by module-report
 * identification and name. A blank name counts as "Padrão", and the part after the first '|' is
 * also tried as an identification. Saving replaces matching templates with a new one, removing
 * deletes them, and registering use stamps their last-use time.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class RelatorioAppService : IRelatorioAppService
    {
        /// <summary>
        /// Splits an identification into a full key and an alternative key; ObterIdentificacoes
        /// uses the text after the first occurrence of this character as the second lookup.
        /// </summary>
        private const char SeparadorIdentificacao = '|';
        private readonly IRepositoryRead<RelatorioFavorito> _relatorioFavoritoRepositoryRead;
        private readonly IRepositoryBaseWrite<RelatorioFavorito> _relatorioFavoritoRepositoryWrite;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IRepositoryRead<RelatorioParametroTemplate> _relatorioParametroTemplateRepositoryRead;
        private readonly IRepositoryBaseWrite<RelatorioParametroTemplate> _relatorioParametroTemplateRepositoryWrite;

        public RelatorioAppService(IRepositoryRead<RelatorioFavorito> relatorioFavoritoRepositoryRead,
                                   IUsuarioRepositoryRead usuarioRepositoryRead,
                                   IRepositoryBaseWrite<RelatorioFavorito> relatorioFavoritoRepositoryWrite,
                                   IRepositoryRead<RelatorioParametroTemplate> relatorioParametroTemplateRepositoryRead,
                                   IRepositoryBaseWrite<RelatorioParametroTemplate> relatorioParametroTemplateRepositoryWrite)
        {
            _relatorioFavoritoRepositoryRead = relatorioFavoritoRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _relatorioFavoritoRepositoryWrite = relatorioFavoritoRepositoryWrite;
            _relatorioParametroTemplateRepositoryRead = relatorioParametroTemplateRepositoryRead;
            _relatorioParametroTemplateRepositoryWrite = relatorioParametroTemplateRepositoryWrite;
        }

        /// <summary>
        /// Resolves the user from the identity, runs the user-scoped query asynchronously and
        /// returns the entities projected to DTOs.
        /// </summary>
        public async Task<IEnumerable<RelatorioFavoritoDto>> ObterRelatoriosFavoritosPorUsuario(IUsuarioIdentity usuarioIdentity)
        {
            var usuario = ObterUsuario(usuarioIdentity);
            var relatoriosFavoritosPorUsuario = await _relatorioFavoritoRepositoryRead.FindAsync(RelatorioFavoritoSpecification.PorUsuario(usuario.Id.ToString()));
            return RelatorioFavoritoProjection.ProjectedAsCollectionDto(relatoriosFavoritosPorUsuario);
        }

        /// <summary>
        /// Looks the user up by NomeUsuario; callers use the returned user's Id, as a string, as
        /// the owner key on favourites.
        /// </summary>
        private UsuarioBase ObterUsuario(IUsuarioIdentity usuarioIdentity)
        {
            return _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
        }

        public void AdicionarRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto, IUsuarioIdentity usuarioIdentity)
        {
            var usuario = ObterUsuario(usuarioIdentity);
            // Filters on user, report name and module-report identification together, so calling
            // twice with the same three values adds only one favourite.
            var existe = _relatorioFavoritoRepositoryRead
                .Find(RelatorioFavoritoSpecification.PorUsuario(usuario.Id.ToString())
                .PorNomeRelatorio(relatorioFavoritoDto.NomeRelatorio)
                .PorIdentificacaoModuloRelatorio(relatorioFavoritoDto.IdentificacaoModuloRelatorio)).Any();
            if (!existe)
            {
                // The projection builds the entity from the DTO and attaches the user id string as
                // owner.
                var reltatorioFavorito = RelatorioFavoritoProjection.Morfar(relatorioFavoritoDto, usuario.Id.ToString());
                _relatorioFavoritoRepositoryWrite.Add(reltatorioFavorito);
            }
        }

        public void RemoverRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto, IUsuarioIdentity usuarioIdentity)
        {
            var usuario = ObterUsuario(usuarioIdentity);
            // Uses the same three-part filter as the add. Every matching favourite is deleted, and
            // nothing happens when none match.
            var relatorioFavorito = _relatorioFavoritoRepositoryRead
                .Find(RelatorioFavoritoSpecification.PorUsuario(usuario.Id.ToString())
                .PorNomeRelatorio(relatorioFavoritoDto.NomeRelatorio)
                .PorIdentificacaoModuloRelatorio(relatorioFavoritoDto.IdentificacaoModuloRelatorio));
            if (relatorioFavorito.Any())
            {
                _relatorioFavoritoRepositoryWrite.Delete(relatorioFavorito);
            }
        }

        public async Task<IEnumerable<RelatorioParametroTemplateDto>> ObterTemplatesParametros()
        {
            // Returns all templates of every user and report, with no filter.
            var relatoriosParametroTemplate = await _relatorioParametroTemplateRepositoryRead.FindAsync(RelatorioParametroTemplateSpecification.Todos());
            return RelatorioParametroTemplateProjection.ProjectedAsCollectionDto(relatoriosParametroTemplate);
        }

        public void SalvarTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto)
        {
            // Replaces rather than updates: every template with the same name under either
            // identification key is deleted before the new one is added.
            var templatesDoRelatorio = ObterTemplatesDoRelatorio(relatorioParametroTemplateDto);
            if (templatesDoRelatorio.Any())
            {
                _relatorioParametroTemplateRepositoryWrite.Delete(templatesDoRelatorio);
            }
            // Set on the DTO before mapping so the new entity carries the save time, in local
            // server time.
            relatorioParametroTemplateDto.DataUltimoUso = DateTime.Now;
            var relatorioParametroTemplate = RelatorioParametroTemplateProjection.Morfar(relatorioParametroTemplateDto);
            _relatorioParametroTemplateRepositoryWrite.Add(relatorioParametroTemplate);
        }

        public void RemoverTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto)
        {
            var templatesDoRelatorio = ObterTemplatesDoRelatorio(relatorioParametroTemplateDto);
            if (templatesDoRelatorio.Any())
            {
                _relatorioParametroTemplateRepositoryWrite.Delete(templatesDoRelatorio);
            }
        }

        public void RegistrarUsoTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto)
        {
            // Writes only the DataUltimoUso field, one call per template id. If no template
            // matches the name and identification, nothing is written.
            var templatesDoRelatorio = ObterTemplatesDoRelatorio(relatorioParametroTemplateDto);
            foreach (var template in templatesDoRelatorio)
            {
                _relatorioParametroTemplateRepositoryWrite.AtualizarCampo(template.Id, x => x.DataUltimoUso, DateTime.Now);
            }
        }

        private IEnumerable<RelatorioParametroTemplate> ObterTemplatesDoRelatorio(RelatorioParametroTemplateDto relatorioParametroTemplateDto)
        {
            // Normalises the name so it can be compared with the entity's NomeOuPadrao: null or
            // whitespace becomes "Padrão", and "  Mensal " becomes "Mensal". The comparison is
            // ordinal and case-sensitive.
            var nome = string.IsNullOrWhiteSpace(relatorioParametroTemplateDto.Nome) ? "Padrão" : relatorioParametroTemplateDto.Nome.Trim();
            var relatoriosParametroTemplates = new List<RelatorioParametroTemplate>();
            // Queries once per identification key and concatenates the results. An identification
            // without '|' needs one query, and one with '|' needs two.
            foreach (var identificacao in ObterIdentificacoes(relatorioParametroTemplateDto.IdentificacaoModuloRelatorio))
            {
                var templatesDoRelatorio = _relatorioParametroTemplateRepositoryRead
                    .Find(RelatorioParametroTemplateSpecification.PorIdentificacaoModuloRelatorio(identificacao))
                    .Where(x => x.NomeOuPadrao.Equals(nome));
                relatoriosParametroTemplates.AddRange(templatesDoRelatorio);
            }
            return relatoriosParametroTemplates;
        }

        /// <summary>
        /// Builds the lookup keys: "Vendas|Resumo" gives ["Vendas|Resumo", "Resumo"], "Resumo"
        /// gives ["Resumo"], and "a|b|c" gives ["a|b|c", "b|c"]. Only the first separator counts.
        /// </summary>
        private static IEnumerable<string> ObterIdentificacoes(string identificacaoModuloRelatorio)
        {
            var identificacoes = new List<string> { identificacaoModuloRelatorio };
            // The null-coalescing only protects IndexOf. A null identification still yields a list
            // holding one null entry.
            var indiceSeparador = (identificacaoModuloRelatorio ?? string.Empty).IndexOf(SeparadorIdentificacao);
            if (indiceSeparador >= 0)
            {
                identificacoes.Add(identificacaoModuloRelatorio.Substring(indiceSeparador + 1));
            }
            return identificacoes;
        }
    }
}
