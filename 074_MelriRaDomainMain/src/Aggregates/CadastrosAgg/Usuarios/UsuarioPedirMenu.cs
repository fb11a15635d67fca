/*
 * Defines a user kind that passes all its data to UsuarioAdministrador unchanged and overrides
 * Atualizar to replace the profile for one issuing company. Atualizar returns a new
 * UsuarioPedirMenu built from the current values and a revised profile list.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    using MongoDB.Bson;
    using Pessoas;
    using Infrastructure.Crosscutting.Right;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.Helper;

    public class UsuarioPedirMenu : UsuarioAdministrador
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UsuarioPedirMenu(
            string nome,
            bool usuarioNaoPrecisaAbrirTurno,
            string acessoAlternativo,
            string senha,
            IEnumerable<ModuloPinado> modulosPinados,
            bool pinDefault,
            decimal limiteDesconto,
            IEnumerable<IPerfilEmpresa> perfisEmpresa,
            ObjectId pessoaReferencia = default(ObjectId),
            long impressaoDigitalId = 0,
            string impressaoDigitalTemplate = null,
            byte[] impressaoDigitalBytes = null,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = default(ObjectId))
            : base(
            nome,
            usuarioNaoPrecisaAbrirTurno,
            acessoAlternativo,
            senha,
            modulosPinados,
            pinDefault,
            limiteDesconto,
            perfisEmpresa,
            pessoaReferencia,
            impressaoDigitalId,
            impressaoDigitalTemplate,
            impressaoDigitalBytes,
            ativo,
            versao,
            id)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override UsuarioBase Atualizar(Pessoa emitente, IEnumerable<Restricao> restricoes)
        {
            // Keeps every profile whose EmpresaReferencia differs from the emitente's Id and drops
            // any that already belong to it. Example: with profiles for companies A and B and
            // emitente A, only B remains; the next line adds a new profile for A, so the result
            // holds B and the new A.
            var perfilEmpresas = Perfis.Where(x => !x.EmpresaReferencia.Equals(emitente.Id)).ToListEmptyWhenNull();
            perfilEmpresas.Add(CriarPerfilEmpresa(emitente, restricoes));

            // The rebuilt user puts PinAtualizado in the pinDefault position and keeps Ativo,
            // Versao and Id, so it remains the same entity with the updated profile list.
            return new UsuarioPedirMenu(
                Nome,
                UsuarioNaoPrecisaAbrirTurno,
                AcessoAlternativo,
                Senha,
                ModulosPinados,
                PinAtualizado,
                LimiteDesconto,
                perfilEmpresas,
                PessoaReferencia,
                ImpressaoDigitalId,
                ImpressaoDigitalTemplate,
                ImpressaoDigitalBytes,
                Ativo,
                Versao,
                Id);
        }

        /// <summary>
        /// Takes no arguments and leaves all setup to the base class's parameterless constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UsuarioPedirMenu()
        {
        }
    }
}
