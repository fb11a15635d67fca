/*
 * Defines a support user, a kind of administrator user whose constructors only pass their
 * arguments to the base class. It adds an online password check and redefines the per-company
 * profile update. The check sends the password to the Zenrizo API and turns the outcome into a
 * bool. The update builds and returns a new user object instead of changing the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Enums;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public class UsuarioSuporte : UsuarioAdministrador
    {
        #region Construtores

        public UsuarioSuporte()
        {
        }

        public UsuarioSuporte(
            string nome,
            bool usuarioNaoPrecisaAbrirTurno,
            string acessoAlternativo,
            string senha,
            IEnumerable<ModuloPinado> modulosPinados,
            bool pinDefault,
            decimal limiteDesconto,
            IEnumerable<IPerfilEmpresa> perfisEmpresa,
            ObjectId pessoaReferencia = new ObjectId(),
            long impressaoDigitalId = 0,
            string impressaoDigitalTemplate = null,
            byte[] impressaoDigitalBytes = null,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId()) : base(nome, usuarioNaoPrecisaAbrirTurno, acessoAlternativo, senha, modulosPinados, pinDefault, limiteDesconto, perfisEmpresa, pessoaReferencia, impressaoDigitalId, impressaoDigitalTemplate, impressaoDigitalBytes, ativo, versao, id)
        {
        }

        #endregion

        #region Metodos

        /// <summary>
        /// The method returns true only when Post completes without throwing. Any exception,
        /// whether from the network or a rejected password, is caught and reported as false, so
        /// callers cannot tell the two apart.
        /// </summary>
        public virtual async Task<bool> TestarSenhaOnline(string senha)
        {
            try
            {
                // The null has to be cast so the compiler can choose the constructor overload that
                // takes an IWebProxy.
                var apiZenrizoService = new ApiZenrizoService((System.Net.IWebProxy) null);
                var validacao = (ValidarSenhaSuporte) ValidarSenhaSuporte.Criar().ComSenha(senha);
                await apiZenrizoService.Post(validacao);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
        /// <summary>
        /// The current object is left unchanged. The result copies every field except the profiles
        /// and passes PinAtualizado as pinDefault. For example, with profiles for companies A and B
        /// and B as the emitente, the result keeps A's profile and gets a new B profile built from
        /// the given restrictions. If no profile for the emitente exists yet, one is simply added.
        /// </summary>
        public override UsuarioBase Atualizar(Pessoa emitente, IEnumerable<Restricao> restricoes)
        {
            var perfilEmpresaExistente =
                Perfis.Where(x => !x.EmpresaReferencia.Equals(emitente.Id)).ToListEmptyWhenNull();
            perfilEmpresaExistente.Add(CriarPerfilEmpresa(emitente, restricoes));

            // Id and Versao are carried over, so the new object still stands for the same stored
            // user.
            return new UsuarioSuporte(
            Nome,
            UsuarioNaoPrecisaAbrirTurno,
            AcessoAlternativo,
            Senha,
            ModulosPinados,
            PinAtualizado,
            LimiteDesconto,
            perfilEmpresaExistente,
            PessoaReferencia,
            ImpressaoDigitalId,
            ImpressaoDigitalTemplate,
            ImpressaoDigitalBytes,
            Ativo,
            Versao,
            Id);
        }
    }
}
