/*
 * Disposable session contract. It exposes the user's id, name, access, company profiles, pinned
 * modules, validity and role flags and discount limit, and it answers permission checks by right
 * and module.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Session;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Infraestrutura.Interfaces
{
    public interface ISessao : IDisposable
    {
        string IdUsuario { get; }
        string NomeUsuario { get; }
        bool UsuarioNaoPrecisaAbrirTurno { get; }
        string Acesso { get; }
        Lista<PerfilEmpresaSessao> Perfis { get; }
        IEnumerable<ModuloPinado> ModulosPinados { get; }
        bool PinAtualizado { get; }
        bool Valida { get; }
        bool UsuarioSuporte { get; }
        bool UsuarioRevenda { get; }
        bool UsuarioPedirMenu { get; }
        Decimal LimiteDesconto { get; }

        /// <summary>
        /// NomeUsuarioValido and SenhaValida each test one candidate string against the session and
        /// return a bool.
        /// </summary>
        bool NomeUsuarioValido(String nomeUsuario);
        bool SenhaValida(String senha);
        void SetarEmpresa(Pessoa empresa);
        bool TestarDireito(IDireito direito, Modulo modulo);
        bool VerificarPermissao<TModulo, TDireito>();
        /// <summary>
        /// The class, new() constraint lets an implementation create the value with new TResult()
        /// before handing it to action.
        /// </summary>
        void VerificarPermissao<TModulo, TDireito, TResult>(Action<TResult> action)
            where TResult : class, new();
        /// <summary>
        /// This overload identifies the module and the right by integer instead of by type
        /// parameters.
        /// </summary>
        bool VerificarPermissao(Int32 modulo, Int32 direito);
        /// <summary>
        /// Produces a Token from an id string.
        /// </summary>
        Token GerarToken(string id);
        void AtualizarConfiguracao(Configuracao configuracao);
    }
}
