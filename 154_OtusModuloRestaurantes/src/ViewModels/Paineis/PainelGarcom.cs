/*
 * Lets the user pick a waiter from the people returned by the AtivoPorVendedor specification
 * before a table or account is opened. Load sets the title and rebuilds the list, which keeps a
 * GarcomNenhum entry first. Selecting an entry asks for its PIN when it has one and checks the
 * permission for choosing no waiter. It then goes back and on to PainelPessoa or PainelMesaConta
 * through the shared Seletor. VerificarUsuarioGarcom can preselect the waiter linked to the
 * logged-in user while nothing is chosen.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelGarcom: UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly ISessaoService _sessaoService;

        #region Propriedades
        /// <summary>
        /// Bound list whose current item is the chosen waiter. The constructor seeds it with
        /// GarcomNenhum so that a selection can exist before Load runs.
        /// </summary>
        public Lista<Garcom> Garcons { get; set; } = new Lista<Garcom>();

        #endregion

        #region Construtores
        public PainelGarcom(Seletor<IPainel> seletor, IPessoaRepositoryRead pessoaRepositoryRead, IUsuarioRepositoryRead usuarioRepositoryRead, 
            ISessaoService sessaoService)
        {
            _seletor = seletor;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _sessaoService = sessaoService;

            SetarGarcomSelecionadoCommand = new DelegateCommand<Garcom>(SelecionarGarcom);

            Garcons.Adicionar(new GarcomNenhum());
        }

        #endregion

        #region Metodos Públicos

        public void FecharMethod()
        {
            
        }

        #endregion

        #region Implementação IPainel

        public void Load()
        {
            _seletor.Get<IPainelTitulo>().AlterarTitulo("Selecione um garçom para continuar");
            Carregar();
        }

        public void UnLoad()
        {
            
        }

        public bool PodeVoltar()
        {
            return true;
        }

        #endregion Implementação IPainel

        #region Metodos Privados

        private void SelecionarGarcom(Garcom obj)
        {
            // The clicked entry is matched by PessoaReferencia rather than by object identity.
            Garcons.Posicionar(x => x.PessoaReferencia.Equals(obj.PessoaReferencia));

            // The PIN prompt appears only for a waiter with a non-empty Pin.
            if (Garcons.PossuiItemSelecionado && !string.IsNullOrEmpty(Garcons.ItemSelecionado.Pin))
            {
                var pinConfirmado = false;
                // Loops until the correct PIN is typed or the dialog is closed with anything other
                // than OK. A wrong PIN shows a message and asks again.
                while (true)
                {
                    var pin = string.Empty;
                    if (DialogoFactory.MostrarDialogoEntradaString(ref pin,"Informe o PIN", 
                            "Informe o PIN para confirmar seleção do garçom", new Informacao()) != MessageBoxResult.OK)
                    {
                        break;
                    }

                    if (pin != null && pin.Equals(Garcons.ItemSelecionado.Pin))
                    {
                        pinConfirmado = true;
                        break;
                    }

                    DialogoFactory.MostrarDialogoConfirma("PIN incorreto, tente novamente!",false);
                }

                // When the prompt is cancelled, users with PermitirIndicarGarcomNenhum fall back
                // to the entry whose Nome equals GarcomAnterior and continue to the checks below.
                // Other users stay on this panel.
                if (!pinConfirmado)
                {
                    if (DadosSistema.VerificarPermissao<Restaurante, PermitirIndicarGarcomNenhum>())
                    {
                        Garcons.Posicionar(x => x.Nome.Equals(this.GarcomAnterior));
                    }
                    else
                    {
                        return;
                    }
                }
            }
            
            // This check goes through the session service instead of DadosSistema. A null result
            // leaves the panel open when GarcomNenhum is selected.
            if (Garcons.ItemSelecionado.Is<GarcomNenhum>() && _sessaoService.VerificarPermissao<Restaurante, PermitirIndicarGarcomNenhum>() == null)
            {
                return;
            }

            // Returns from this panel first and then picks the next one. It shows PainelPessoa
            // when a person is required and none is set yet, and PainelMesaConta otherwise.
            _seletor.Voltar();

            if (DadosSistema.DeveSolicitarPessoaAoAbrirMesaConta && _seletor.Get<PainelPessoa>().Pessoa.IsNull())
            {
                this._seletor.Selecionar<PainelPessoa>();
                return;
            }

            _seletor.Selecionar<PainelMesaConta>();
        }

        /// <summary>
        /// Compared against Garcom.Nome when a PIN prompt is cancelled. Nothing in this class
        /// assigns it.
        /// </summary>
        public string GarcomAnterior { get; set; }

        #endregion Metodos Privados

        #region Metodos

        /// <summary>
        /// Selects the first entry, which is GarcomNenhum both after construction and after
        /// Carregar.
        /// </summary>
        public void Limpar()
        {
            Garcons.PosicionarNoPrimeiro();
        }

        #endregion 

        #region Commands

        public ICommand<Garcom> SetarGarcomSelecionadoCommand { get; set; }

        #endregion

        #region Propriedades Calculadas

        /// <summary>
        /// Acts only while GarcomNenhum is selected. It reloads the list, looks up the user named
        /// by DadosSistema.NomeUsuario, and selects the waiter whose PessoaReferencia equals that
        /// user's person Id. It does so only when that person is a Fisica with a Vendedor. Any
        /// exception is swallowed, which leaves GarcomNenhum selected if the reload had already
        /// run.
        /// </summary>
        public void VerificarUsuarioGarcom()
        {
            try
            {
                if (Garcons.ItemSelecionado.IsNot<GarcomNenhum>())
                {
                    return;
                }

                Carregar();

                var usuario = _usuarioRepositoryRead.PorNome(DadosSistema.NomeUsuario);
                if (usuario.PessoaReferencia.IsDefaultOrEmpty())
                {
                    return;
                }

                var pessoaUsuario = _pessoaRepositoryRead.GetById(usuario.PessoaReferencia);
                if (pessoaUsuario.IsNotNull() && pessoaUsuario.IsFisica && ((MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica)pessoaUsuario).Vendedor.IsNotNull())
                {
                    Garcons.Posicionar(x => x.PessoaReferencia == pessoaUsuario.Id.ToStringEmptyWhenDefault());
                }
            }
            catch (System.Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: GarcomNenhum first, then one Garcom per person found,
        /// with the first entry selected. Any earlier selection is lost.
        /// </summary>
        private void Carregar()
        {
            var usuario = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorVendedor());

            Garcons.Limpar();
            Garcons.Adicionar(new GarcomNenhum());
            Garcons.Adicionar(usuario.Select(pessoa => new Garcom(pessoa)));
            Garcons.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// True only for a real waiter. Having no selection, or having GarcomNenhum selected, both
        /// count as no waiter informed.
        /// </summary>
        public bool GarcomInformado => this.Garcons != null && this.Garcons.PossuiItemSelecionado && this.Garcons.ItemSelecionado.IsNot<GarcomNenhum>();
        #endregion
    }
}
