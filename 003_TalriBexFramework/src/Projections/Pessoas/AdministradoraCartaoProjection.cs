/*
 * Turns the framework's card-administrator model into the domain AdministradoraCartao, or into
 * null, while a person record is projected into the domain.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class AdministradoraCartaoProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.AdministradoraCartao Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.AdministradoraCartao administradoraCartao, bool tipoAdministradoraCartao)
        {
            // Null is returned both when Is<AdministradoraCartaoNull>() holds and when the
            // caller's flag is false. Otherwise each string in Redes becomes a Rede built with
            // that text as its description, in the same order.
            return !administradoraCartao.Is<AdministradoraCartaoNull>() 
                && tipoAdministradoraCartao
                ? MelriRa.Infrastructure.Crosscutting.FluentFactory<AdministradoraCartaoFactory>.Init()
                                                                                                      .SetarRedes(administradoraCartao.Redes.Select(adm => MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Rede.Criar().ComDescricao(adm)))
                                                                                                      .Criar() 
                : null;
        }
    }
}
