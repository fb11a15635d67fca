/*
 * Links a user profile to a company: the Pessoa, Perfil and Configuracao objects, their ObjectId
 * references, and InformacaoIsValid as a string rather than a bool.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public interface IPerfilEmpresa
    {
        Pessoa Empresa { get; }

        Perfil Perfil { get; }

        Configuracao Configuracao { get; }

        ObjectId EmpresaReferencia { get; }

        ObjectId PerfilReferencia { get; }

        string InformacaoIsValid { get; }
    }
}
