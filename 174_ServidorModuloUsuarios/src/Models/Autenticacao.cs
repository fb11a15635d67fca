/*
 * Holds the credentials typed at login together with the company profiles found for that user. The
 * constructor checks all three values, so an instance exists only with a non-empty name, a
 * non-empty password and at least one profile.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace Servidor.Modulo.Usuarios.Models
{
    public class Autenticacao
    {
        #region public properties

        public string NomeUsuario { get; protected set; }
        public string Senha { get; protected set; }
        public IEnumerable<PerfilEmpresaDto> PerfisEmpresas { get; protected set; }

        #endregion

        #region public constructor

        public Autenticacao(string nomeUsuario, string senha, IEnumerable<PerfilEmpresaDto> perfisEmpresas)
        {
            // The bounds of 1 and int.MaxValue only require at least one character.
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, "Nome de usuário inválido");
            AssertionConcern.AssertArgumentLength(senha, 1, int.MaxValue, "Senha inválida");
            AssertionConcern.AssertArgumentFalse(perfisEmpresas.IsEmpty(), "Usuário sem permissão de acesso");

            NomeUsuario = nomeUsuario;
            Senha = senha;
            PerfisEmpresas = perfisEmpresas;
        }

        #endregion

    }
}
