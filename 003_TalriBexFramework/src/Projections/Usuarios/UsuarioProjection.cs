/*
 * Builds a domain Usuario from a UsuarioConversao and the profiles already saved. It copies the
 * name, alternative access, password and person Id, and attaches one PerfilEmpresa built by
 * CriarPerfilEmpresa.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Usuarios;
using TalriBex.Framework.Projections.Pessoas;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Usuarios
{
    public static class UsuarioProjection
    {
        public static Usuario RetornaObjetoUsuario(this UsuarioConversao usuarioConversao, IEnumerable<Perfil> perfisSalvos)
        {
            var usuario = FluentFactory<UsuarioFactory>.Init()
                .SetarNome(usuarioConversao.Nome)
                .SetarAcessoAlternativo(usuarioConversao.AcessoAlternativo)
                .SetarSenha(usuarioConversao.Senha)
                .AdicionarPerfil(CriarPerfilEmpresa(usuarioConversao.Perfil, perfisSalvos))
                .SetarPessoaReferencia(usuarioConversao.Pessoa.Id)
                .Criar();

            // The as-cast gives null if Criar returns something other than a Usuario.
            return usuario as Usuario;
        }

        private static PerfilEmpresa CriarPerfilEmpresa(Models.Cadastros.Usuarios.Objects.Perfil perfilConversao, IEnumerable<Perfil> perfisSalvos)
        {
            // The company is whatever InformacaoPadrao.EmpresaSelecionada holds at call time. The
            // profile is the first saved one whose Id equals the parsed conversion Id, or null
            // when none matches, and the conversion Id is parsed again for each profile compared.
            var perfilEmpresa = FluentFactory<PerfilEmpresaFactory>.Init()
                .SetarEmpresa(InformacaoPadrao.EmpresaSelecionada)
                .SetarPerfil(perfisSalvos.FirstOrDefault(p => p.Id == ObjectId.Parse(perfilConversao.Id)))
                .Criar();

            return perfilEmpresa as PerfilEmpresa;
        }
    }
}
