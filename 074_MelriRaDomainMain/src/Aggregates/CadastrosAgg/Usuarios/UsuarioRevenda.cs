/*
 * Defines a reseller user as a subtype of UsuarioAdministrador. Its constructor forwards
 * everything, passing its pinDefault parameter in the base's pin position. Atualizar does not
 * change the current object; it builds the profile list for a new UsuarioRevenda. That list drops
 * any profile for the given issuer's company and adds one made by CriarPerfilEmpresa from the
 * issuer and restrictions. Every other property is copied, including Id and Versao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Right;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public class UsuarioRevenda : UsuarioAdministrador
    {
        #region Construtores
        public UsuarioRevenda(string nome, bool usuarioNaoPrecisaAbrirTurno, string acessoAlternativo, string senha, IEnumerable<ModuloPinado> modulosPinados, bool pinDefault, decimal limiteDesconto,
            IEnumerable<IPerfilEmpresa> perfisEmpresa, ObjectId pessoaReferencia = default, long impressaoDigitalId = 0, string impressaoDigitalTemplate = null,
            byte[] impressaoDigitalBytes = null, bool ativo = true, TimeSpan versao = default, ObjectId id = default)
            : base(nome, usuarioNaoPrecisaAbrirTurno, acessoAlternativo, senha, modulosPinados, pinDefault, limiteDesconto, perfisEmpresa, pessoaReferencia, impressaoDigitalId,
                  impressaoDigitalTemplate, impressaoDigitalBytes, ativo, versao, id)
        {
        }
		#endregion

		#region Métodos
		public override UsuarioBase Atualizar(Pessoa emitente, IEnumerable<Restricao> restricoes)
        {
            // Example: with profiles for companies A and B and emitente B, the list keeps A and
            // then gets a new B profile, so the old B profile is replaced rather than duplicated.
            var listaInvertida = Perfis.Where(x => !x.EmpresaReferencia.Equals(emitente.Id)).ToListEmptyWhenNull();

            listaInvertida.Add(CriarPerfilEmpresa(emitente, restricoes));

            // Id and Versao are copied unchanged, so the result stands for the same user with the
            // new profile list.
            var usuarioRevendaAtualizado = new UsuarioRevenda(
                nome: Nome,
                usuarioNaoPrecisaAbrirTurno: UsuarioNaoPrecisaAbrirTurno,
                acessoAlternativo: AcessoAlternativo,
                senha: Senha,
                modulosPinados: ModulosPinados,
                pinDefault: PinAtualizado,
                limiteDesconto: LimiteDesconto,
                perfisEmpresa: listaInvertida,
                pessoaReferencia: PessoaReferencia,
                impressaoDigitalId: ImpressaoDigitalId,
                impressaoDigitalTemplate: ImpressaoDigitalTemplate,
                impressaoDigitalBytes: ImpressaoDigitalBytes,
                ativo: Ativo,
                versao: Versao,
                id: Id);

            return usuarioRevendaAtualizado;
        }
		#endregion

    }
}
