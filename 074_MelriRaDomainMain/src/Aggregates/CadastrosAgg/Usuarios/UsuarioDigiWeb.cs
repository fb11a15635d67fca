/*
 * Defines a Usuario subtype that also carries an email address. The constructor hands every shared
 * argument to the Usuario base constructor, which runs first. Only then does it assert that the
 * email is neither null nor empty and store it.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public class UsuarioDigiWeb : Usuario
    {
        public UsuarioDigiWeb(string email, bool usuarioNaoPrecisaAbrirTurno, string nome, string acessoAlternativo, string senha, IEnumerable<ModuloPinado> modulosPinados, bool pinAtualizado, decimal limiteDesconto, IEnumerable<IPerfilEmpresa> perfisEmpresa, ObjectId pessoaReferencia = default, long impressaoDigitalId = 0, string impressaoDigitalTemplate = null, byte[] impressaoDigitalBytes = null, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(nome, usuarioNaoPrecisaAbrirTurno, acessoAlternativo, senha, modulosPinados, pinAtualizado, limiteDesconto, perfisEmpresa, pessoaReferencia, impressaoDigitalId, impressaoDigitalTemplate, impressaoDigitalBytes, ativo, versao, id)

        {
            // The message names the field "Email" and the runtime type through GetType(), so a
            // further subclass would report its own name.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(email), string.Format(Messages.exception_Invalido, "Email", GetType().Name));

            Email = email;
        }

        /// <summary>
        /// The protected setter lets only this type and its subtypes change the email after
        /// construction.
        /// </summary>
        [UniqueProperty("Email")]
        public virtual string Email { get; protected set; }
    }
}
