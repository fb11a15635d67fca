/*
 * Holds the logged-in user's session: credentials, company profiles, pinned modules and the user
 * flags. Perfis is a selectable list, and the constructor positions it on a company.
 * AtualizarConfiguracao, TestarDireito, the permission checks and GerarToken all read the selected
 * profile. Dispose empties the profile list and then drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Session;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Sistema = MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Sistema;

namespace Otus.Infraestrutura.Models.Sessoes
{
    public class Sessao : ISessao, IDisposable
    {
        /// <summary>
        /// Kept only for comparison in SenhaValida and for building the token in GerarToken. It is
        /// never exposed as a property.
        /// </summary>
        private readonly string _senha;

        public Lista<PerfilEmpresaSessao> Perfis { get; protected set; } = new Lista<PerfilEmpresaSessao>();

        public IEnumerable<ModuloPinado> ModulosPinados { get; protected set; }

        public bool PinAtualizado { get; protected set; }

        public bool UsuarioSuporte { get; protected set; }
        public bool UsuarioRevenda { get; protected set; }
        public bool UsuarioPedirMenu { get; protected set; }
        public Sessao(
            string idUsuario,
            bool usuarioNaoPrecisaAbrirTurno,
            string nomeUsuario,
            string acesso,
            string senha,
            IEnumerable<PerfilEmpresaSessao> perfis,
            IEnumerable<ModuloPinado> modulosPinados,
            bool pinAtualizado,
            string idEmpresa,
            decimal limiteDesconto,
            bool usuarioSuporte = false,
            bool usuarioRevenda = false,
            bool usuarioPedirMenu = false
            )
        {
            IdUsuario = idUsuario;
            UsuarioNaoPrecisaAbrirTurno = usuarioNaoPrecisaAbrirTurno;
            NomeUsuario = nomeUsuario;
            Acesso = acesso;
            _senha = senha;
            // The profiles must be added before SelecionarEmpresa runs, so that the positioning
            // has items to choose from.
            Perfis.Adicionar(perfis);
            ModulosPinados = modulosPinados;
            PinAtualizado = pinAtualizado;
            SelecionarEmpresa(idEmpresa);
            UsuarioSuporte = usuarioSuporte;
            UsuarioRevenda = usuarioRevenda;
            UsuarioPedirMenu = usuarioPedirMenu;
            LimiteDesconto = limiteDesconto;
        }

        public void AtualizarConfiguracao(Configuracao configuracao)
        {
            Perfis.ItemSelecionado.SetarConfiguracao(configuracao);
        }

        private void SelecionarEmpresa(string idEmpresa)
        {
            // A null, empty or blank id falls back to the first profile instead of a match by id.
            if (string.IsNullOrWhiteSpace(idEmpresa))
            {
                Perfis.PosicionarNoPrimeiro();
                return;
            }

            // The company is chosen by comparing Empresa.Id exactly.
            Perfis.Posicionar(x => x.Empresa.Id == idEmpresa);
        }

        public string IdUsuario { get; protected set; }
        public bool UsuarioNaoPrecisaAbrirTurno { get; protected set; }
        public string NomeUsuario { get; protected set; }
        public string Acesso { get; protected set; }
        public decimal LimiteDesconto { get; protected set; }
        /// <summary>
        /// The session is valid only when at least one profile exists and the selected profile
        /// carries at least one restriction.
        /// </summary>
        public bool Valida => Perfis.Itens.Any() && Perfis.ItemSelecionado.Restricoes.Any();

        public void SetarEmpresa(Pessoa empresa)
        {
            SelecionarEmpresa(empresa.Id);
        }

        public bool NomeUsuarioValido(string nomeUsuario)
        {
            return Acesso == nomeUsuario;
        }

        public bool SenhaValida(string senha)
        {
            return _senha == senha;
        }

        public bool TestarDireito(IDireito direito, Modulo modulo)
        {
            // A Restricao lists the rights that are withheld within its module. If the module has
            // no entry, the right is granted.
            var restricao = Perfis.ItemSelecionado.Restricoes.FirstOrDefault(x => x.Modulo.Codigo == modulo.Codigo);

            if (restricao == null)
                return true;

            // For example, a restriction for the module with right codes {2, 5} gives false for
            // right 5 and true for right 3.
            return restricao.Direitos.All(x => x.Codigo != direito.Codigo);
        }

        public bool VerificarPermissao<TModulo, TDireito>()
        {
            // Unlike TestarDireito, this returns true only when a right of type TDireito is among
            // the rights that Modulos.ObterDireitosPorModulo derives for TModulo. It returns false
            // when no profile is selected.
            if (IsNotNull(Perfis) && Perfis.PossuiItemSelecionado)
            {
                return Modulos.ObterDireitosPorModulo<TModulo>(Perfis.ItemSelecionado.Restricoes).Any(x => Is<TDireito>(x));
            }

            return false;
        }

        public void VerificarPermissao<TModulo, TDireito, TResult>(Action<TResult> action) where TResult : class, new()
        {
            // The action is invoked with a new TResult only when the check succeeds. Otherwise
            // nothing happens.
            if (IsNotNull(Perfis))
            {
                if (Modulos
                    .ObterDireitosPorModulo<TModulo>(Perfis.ItemSelecionado.Restricoes)
                    .Any(x => Is<TDireito>(x)))
                {
                    action.Invoke(new TResult());
                }
            }
        }

        /// <summary>
        /// Same check as the generic overload, but it uses numeric module and right codes.
        /// </summary>
        public bool VerificarPermissao(int modulo, int direito)
        {
            return
                IsNotNull(Perfis) &&
                Modulos.ObterDireitosPorModulo(Perfis.ItemSelecionado.Restricoes, modulo).Any(x => x.Codigo == direito);
        }

        public Token GerarToken(string id)
        {
            // The token is tied to the currently selected company, so after a call to SetarEmpresa
            // it carries the new company's id.
            return new Token(id, Acesso, _senha, Perfis.ItemSelecionado.Empresa.Id);
        }

        /// <summary>
        /// Perfis is set to null after it is disposed, so any member that reads the selected
        /// profile cannot be used after Dispose.
        /// </summary>
        public void Dispose()
        {
            Perfis.Dispose();
            Perfis = null;
        }
    }
}
