/*
 * Models an administrator user whose company profiles carry administrator permissions. Atualizar
 * leaves the current instance untouched. It returns a new UsuarioAdministrador with the same data,
 * in which any profile for the given company is replaced by a freshly built administrator profile,
 * and it carries the token over. CriarPerfis works the other way: it rewrites this instance's
 * Perfis in place. For each existing profile it resolves the company and configuration from the
 * supplied lists by EmpresaReferencia.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Right;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public class UsuarioAdministrador : UsuarioBase
    {
        public UsuarioAdministrador(string nome, bool usuarioNaoPrecisaAbrirTurno, string acessoAlternativo, string senha, IEnumerable<ModuloPinado> modulosPinados, bool pinDefault, decimal limiteDesconto, IEnumerable<IPerfilEmpresa> perfisEmpresa, ObjectId pessoaReferencia = default(ObjectId), long impressaoDigitalId = 0, string impressaoDigitalTemplate = null, byte[] impressaoDigitalBytes = null, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(nome, usuarioNaoPrecisaAbrirTurno, acessoAlternativo, senha, modulosPinados, pinDefault, limiteDesconto, perfisEmpresa, pessoaReferencia, impressaoDigitalId, impressaoDigitalTemplate, impressaoDigitalBytes, ativo, versao, id)
        {
        }

        /// <summary>
        /// Método que atualiza os perfis das empresas cadastradas no usuário para um novo perfil
        /// </summary>
        public virtual UsuarioBase Atualizar(Pessoa emitente, IEnumerable<Restricao> restricoes)
        {
            // Drops every profile tied to the emitter's Id before the new one is appended, so
            // repeating the call for one company never duplicates it; e.g. profiles for A and B
            // updated with emitter A keep B, then gain the new A.
            var novosPerfis = Perfis.Where(x => !x.EmpresaReferencia.Equals(emitente.Id)).ToListEmptyWhenNull();
            novosPerfis.Add(CriarPerfilEmpresa(emitente, restricoes));
            // Keeps Id and Versao from this instance, so the copy stands for the same stored user;
            // PinAtualizado feeds the constructor's pinDefault parameter.
            var usuarioAdministrador = new UsuarioAdministrador(Nome, UsuarioNaoPrecisaAbrirTurno, AcessoAlternativo, Senha, ModulosPinados, PinAtualizado, LimiteDesconto, novosPerfis, PessoaReferencia, ImpressaoDigitalId, ImpressaoDigitalTemplate, ImpressaoDigitalBytes, Ativo, Versao, Id);
            // Token is not among the constructor arguments, so it is copied onto the new instance
            // separately with SetarToken.
            usuarioAdministrador.SetarToken(Token);
            return usuarioAdministrador;
        }

        /// <summary>
        /// método que cria o perfil da empresa no administrador
        /// </summary>
        protected virtual IPerfilEmpresa CriarPerfilEmpresa(Pessoa emitente, IEnumerable<Restricao> restricoes)
        {
            // Builds the administrator profile with the given restrictions first. It then attaches
            // that profile to the emitter and marks the company profile as administrator before
            // Criar produces it.
            return FluentFactory<PerfilEmpresaFactory>.Init()
                .SetarEmpresa(emitente)
                .SetarPerfil(FluentFactory<PerfilAdministradorFactory>.Init()
                    .AdicionarRestricoes(restricoes)
                    .Criar())
                .SetarPerfilEmpresaAdministrador()
                .Criar();
        }

        public override UsuarioBase CriarPerfis(IEnumerable<Pessoa> emitentes, IEnumerable<Perfil> perfis, IEnumerable<Configuracao> configuracoes)
        {
            // ToList snapshots the current profiles before Perfis is reassigned. When no emitter
            // or configuration matches a profile's EmpresaReferencia, FirstOrDefault passes null.
            // The cast throws InvalidCastException if a profile's Perfil is not a Perfil.
            Perfis = Perfis.ToList().Select(perfil => new PerfilEmpresaAdministrador(emitentes.FirstOrDefault(x => x.Id.Equals(perfil.EmpresaReferencia)), (Perfil)perfil.Perfil, configuracoes.FirstOrDefault(x => x.EmpresaReferencia.Equals(perfil.EmpresaReferencia))));

            // Returns this same instance, unlike Atualizar, which returns a new one.
            return this;
        }
    }
}
