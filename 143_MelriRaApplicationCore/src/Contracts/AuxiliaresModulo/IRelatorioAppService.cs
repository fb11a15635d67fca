/*
 * Declares the contract for report favorites and saved parameter templates. Favorites are read and
 * changed per user through an IUsuarioIdentity, while template members take no user argument. Both
 * reads return Task, and every add, save, remove and record-use call is a synchronous void that
 * takes the whole DTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IRelatorioAppService
    {
        Task<IEnumerable<RelatorioFavoritoDto>> ObterRelatoriosFavoritosPorUsuario(IUsuarioIdentity usuarioIdentity);
        void AdicionarRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto, IUsuarioIdentity usuarioIdentity);
        void RemoverRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<RelatorioParametroTemplateDto>> ObterTemplatesParametros();
        void SalvarTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto);
        void RemoverTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto);
        void RegistrarUsoTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto);
    }
}
