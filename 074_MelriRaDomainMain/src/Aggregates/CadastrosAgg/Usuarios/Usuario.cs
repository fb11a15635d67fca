/*
 * Defines the ordinary system user, which hands every constructor argument to UsuarioBase
 * unchanged and then adds its own checks. It rejects the reserved value "suporte" in either the
 * name or the alternate access, compared case-insensitively, and it rejects a user left with no
 * company profiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Aggregates.CadastrosAgg.Usuarios.SincronizacaoServidorAlteradas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.FrontEndPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.PDV;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    /// <summary>
    /// Classe que representa um usuario do sistema
    /// </summary>
    public class Usuario : UsuarioBase
    {        
        public Usuario(string nome, bool usuarioNaoPrecisaAbrirTurno, string acessoAlternativo, string senha, IEnumerable<ModuloPinado> modulosPinados, bool pinAtualizado, decimal limiteDesconto, IEnumerable<IPerfilEmpresa> perfisEmpresa, ObjectId pessoaReferencia = default(ObjectId), long impressaoDigitalId = 0, string impressaoDigitalTemplate = null, byte[] impressaoDigitalBytes = null, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(nome, usuarioNaoPrecisaAbrirTurno, acessoAlternativo, senha, modulosPinados, pinAtualizado, limiteDesconto, perfisEmpresa, pessoaReferencia, impressaoDigitalId, impressaoDigitalTemplate, impressaoDigitalBytes, ativo, versao, id)
        {
            // ToLower makes the match case-insensitive, so "Suporte" or "SUPORTE" fail as well;
            // the message names the field and GetType().Name, which is the runtime type when a
            // subclass is built.
            AssertionConcern.AssertArgumentFalse(nome.ToLower().Equals("suporte"), string.Format(Messages.exception_Invalido, "nome", GetType().Name));
            // Uses the same reserved-value rule as the name, applied to the alternate access
            // value.
            AssertionConcern.AssertArgumentFalse(acessoAlternativo.ToLower().Equals("suporte"), string.Format(Messages.exception_Invalido, "AcessoAlternativo", GetType().Name));
            // Checks the inherited Perfis rather than the perfisEmpresa argument, so it sees
            // whatever the base constructor stored; a user with no profiles is refused.
            AssertionConcern.AssertArgumentFalse(!Perfis.Any(), string.Format(Messages.exception_Invalido, "perfisEmpresa", GetType().Name));
        }
    }
}
