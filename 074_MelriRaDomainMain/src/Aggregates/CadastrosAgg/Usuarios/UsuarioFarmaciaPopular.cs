/*
 * Defines a Usuario subtype with an extra login and password for Farmacia Popular. After the base
 * constructor runs, both values are length-checked with a minimum of 1. The login is stored as
 * given, and the password is kept only as the output of AesCrypto.Encrypt. SenhaFarmaciaPopular
 * recovers it by calling AesCrypto.Decrypt each time it is read.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public class UsuarioFarmaciaPopular : Usuario
    {
        public UsuarioFarmaciaPopular(string login, string senhaFarmaciaPopular, string nome, bool usuarioNaoPrecisaAbrirTurno, string acessoAlternativo, string senha, IEnumerable<ModuloPinado> modulosPinados, bool pinAtualizado, decimal limiteDesconto, IEnumerable<IPerfilEmpresa> perfisEmpresa, ObjectId pessoaReferencia = default, long impressaoDigitalId = 0, string impressaoDigitalTemplate = null, byte[] impressaoDigitalBytes = null, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(nome, usuarioNaoPrecisaAbrirTurno, acessoAlternativo, senha, modulosPinados, pinAtualizado, limiteDesconto, perfisEmpresa, pessoaReferencia, impressaoDigitalId, impressaoDigitalTemplate, impressaoDigitalBytes, ativo, versao, id)
        {
            // The bounds 1 and int.MaxValue mean an empty string fails and there is no practical
            // upper limit.
            AssertionConcern.AssertArgumentLength(login, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "login", GetType().Name));
            AssertionConcern.AssertArgumentLength(senhaFarmaciaPopular, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "senhaFarmaciaPopular", GetType().Name));

            Login = login;
            // Only the encrypted form is stored; the plain password parameter is not kept in any
            // member.
            HashSenhaFarmaciaPopular = AesCrypto.Encrypt(senhaFarmaciaPopular);
        }
        public virtual string Login { get; protected set; }
        /// <summary>
        /// Computed on each read rather than stored, so it always follows the current
        /// HashSenhaFarmaciaPopular.
        /// </summary>
        public virtual string SenhaFarmaciaPopular => AesCrypto.Decrypt(HashSenhaFarmaciaPopular);
        public virtual string HashSenhaFarmaciaPopular { get; protected set; }
    }
}
