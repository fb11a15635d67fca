/*
 * View model for a panel where the operator identifies a customer by phone, CPF/CNPJ or name
 * before moving on to the table/account panel. Each search calls the remote person service and
 * blocks on its result. A single hit fills Pessoa and the bound text fields. Otherwise focus moves
 * to the next field, or, for a name search with several hits, the _navegar callback opens a list
 * view. Gravar then continues with the found person, keeps the typed data unregistered, or
 * registers a new client, and finally selects PainelMesaConta through the shared Seletor. The same
 * Seletor supplies the comanda and table numbers from sibling panels when previous orders are
 * imported or searched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MongoDB.Bson;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using System.Runtime.CompilerServices;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelPessoa : UpdateViewBindableBase, IPainel
    {
        #region Fields
        /// <summary>
        /// Shared between panels: used both to switch the visible panel and to fetch sibling panel
        /// instances whose state this one reads or fills.
        /// </summary>
        private readonly Seletor<IPainel> _seletor;
        private readonly IWService _service;
        /// <summary>
        /// Stays null until SetarNavigation is called; ProcessarRetornoPesquisa invokes it whenever
        /// a name search returns more than one person.
        /// </summary>
        private Action<object> _navegar;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        /// <summary>
        /// When true, a name search with several hits leaves the panel unchanged instead of
        /// navigating to the selection list.
        /// </summary>
        private bool _bloquearNavegacaoPessoa;
        #endregion

        #region Constructors
        public PainelPessoa(Seletor<IPainel> seletor,
            IWService service, IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _seletor = seletor;
            _service = service;
            _usuarioRepositoryRead = usuarioRepositoryRead;

            PesquisarTelefonePessoaCommand = new DelegateCommand(PesquisarTelefonePessoa);
            PesquisarCpfPessoaCommand = new DelegateCommand(PesquisarCpfPessoa);
            PesquisarNomePessoaCommand = new DelegateCommand(PesquisarNomePessoa);
            RemoverPessoaCommand = new DelegateCommand(RemoverPessoa);
            GravarCommand = new DelegateCommand(Gravar);
            // Both previous-order commands share one CanExecute rule, so they enable and disable
            // together.
            PesquisarUltimosPedidoCommand = new DelegateCommand(PesquisarUltimosPedidos, PodeImportarUltimoPedido);
            ImportarUltimoPedidoCommand = new DelegateCommand(ImportarUltimoPedido, PodeImportarUltimoPedido);
        }

        /// <summary>
        /// A null CpfPessoa makes the first operand null, and null == false is false, so a missing
        /// CPF disables the commands just like an empty one. The permission is checked only when a
        /// CPF is present.
        /// </summary>
        private bool PodeImportarUltimoPedido()
        {
            return CpfPessoa?.IsNullOrEmpty() == false && DadosSistema.VerificarPermissao<Restaurante, PermitirDuplicarMesaContaCliente>();
        }
        #endregion

        #region Commands
        private void PesquisarTelefonePessoa()
        {
            try
            {
                // The flag is cleared before any early return, so a blank or failed search never
                // leaves an earlier match marked as found.
                EncontrouCadastroPessoa = false;
                if (string.IsNullOrWhiteSpace(TelefonePessoa))
                {
                    return;
                }

                var objetoPesquisaTodos = new PesquisaDto
                {
                    Informacao = new PesquisaPessoaDto
                    {
                        Informacao = TelefonePessoa.ApenasNumeros(),
                        TipoPessoaCadastro = MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.NaoDefinido
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                // Blocking on .Result waits on the calling thread. A service failure surfaces
                // wrapped in an AggregateException and lands in the catch below.
                var resultado = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(
                    service =>
                        service.PesquisarAtivosAsync(objetoPesquisaTodos)).Result;

                // Only exactly one match is taken. Zero matches, or several (up to the page size
                // of 100), move focus to the CPF field instead.
                if (resultado.Lista.Count() == 1)
                {
                    CallbackPessoa(resultado.Lista.FirstOrDefault() as PessoaDto);
                    // The focus flags are flipped rather than set to true, so each request is a
                    // real value change the bound view can react to.
                    FocoNoGravar = !FocoNoGravar;
                }
                else
                {
                    FocoNoCpfPessoa = !FocoNoCpfPessoa;
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, string.Empty);
            }
        }

        /// <summary>
        /// Builds Pessoa first and then mirrors its data into the editable fields. The phone falls
        /// back to the main number only when the mobiles text is empty. EncontrouCadastroPessoa is
        /// set last and makes Gravar skip registration.
        /// </summary>
        public void CallbackPessoa(PessoaDto pessoaDto)
        {
            PreencherPessoa(pessoaDto);
            CpfPessoa = pessoaDto.CpfCnpjFormatado;
            NomePessoa = pessoaDto.Nome;
            TelefonePessoa = string.IsNullOrEmpty(pessoaDto.CelularesToText)
                ? pessoaDto.TelefonePrincipal.ToText
                : pessoaDto.CelularesToText;

            EncontrouCadastroPessoa = true;
        }

        public void SetarNavigation(Action<object> navegar)
        {
            _navegar = navegar;
        }

        private void PesquisarCpfPessoa()
        {
            try
            {
                EncontrouCadastroPessoa = false;
                if (string.IsNullOrWhiteSpace(CpfPessoa))
                {
                    return;
                }

                // An invalid document stops here with a dialog, before any service call, and
                // EncontrouCadastroPessoa stays false.
                if (!CpfPessoa.ValidarCpfCnpj())
                {
                    DialogoFactory.MostrarDialogoConfirma("CPF inválido", false, HorizontalAlignment.Center);
                    return;
                }

                var objetoPesquisaTodos = new PesquisaDto
                {
                    Informacao = new PesquisaPessoaDto
                    {
                        Informacao = CpfPessoa,
                        TipoPessoaCadastro = MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.NaoDefinido
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                var resultado = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(
                    service =>
                        service.PesquisarAtivosAsync(objetoPesquisaTodos)).Result;
               
                if (resultado.Lista.Count() == 1)
                {
                    CallbackPessoa(resultado.Lista.FirstOrDefault() as PessoaDto);
                    FocoNoGravar = !FocoNoGravar;
                }
                else
                {
                    // After a CPF search with no single match, focus moves on to the name field so
                    // the operator can try by name.
                    FocoNoNomePessoa = !FocoNoNomePessoa;
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, string.Empty);
            }
        }

        private void PesquisarNomePessoa()
        {
            try
            {
                // Unlike the phone and CPF searches, there is no blank check here, so an empty
                // name is still sent to the service.
                EncontrouCadastroPessoa = false;
                var objetoPesquisaTodos = new PesquisaDto
                {
                    Informacao = new PesquisaPessoaDto
                    {
                        Informacao = NomePessoa,
                        TipoPessoaCadastro = MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.NaoDefinido
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                var resultado = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(
                    service =>
                        service.PesquisarAtivosAsync(objetoPesquisaTodos)).Result;

                // OfType drops any result item that is not a PessoaDto before the count-based
                // decision is made.
                ProcessarRetornoPesquisa(resultado.Lista.OfType<PessoaDto>());
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, string.Empty);
            }
        }

        private void RemoverPessoa()
        {
            Limpar();
        }

        /// <summary>
        /// Handles the three outcomes of a name search. None moves focus to the name field. One
        /// fills the person and focuses save. Several open "PessoaListaView" with the typed name as
        /// its search text, and the chosen person comes back through
        /// CallbackSelecaoPessoaCommandParameter.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<PessoaDto> resultado)
        {
            // Materialising once lets the emptiness check and Count work on the same list without
            // enumerating the source again.
            var pessoas = resultado.ToListEmptyWhenNull();

            if (!pessoas.Any())
            {
                FocoNoNomePessoa = !FocoNoNomePessoa;
            }
            else if (pessoas.Count == 1)
            {
                CallbackPessoa(resultado.FirstOrDefault());
                FocoNoGravar = !FocoNoGravar;
            }
            else
            {
                // With navigation blocked, several hits do nothing: no focus change and no
                // selection list.
                if (_bloquearNavegacaoPessoa)
                {
                    return;
                }

                PessoaCommandParameter = new SelecaoCommandParameter<PessoaDto>("PessoaListaView", CallbackSelecaoPessoaCommandParameter, true);
                // The list view receives the current NomePessoa under the key
                // "InformacaoPesquisa".
                PessoaCommandParameter.Parametros.Add("InformacaoPesquisa", NomePessoa);

                _navegar.Invoke(PessoaCommandParameter);
            }
        }

        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter { get; set; }

        /// <summary>
        /// Runs when a person is picked in the list view. The focus flip is deferred through
        /// DormirAsync with 300, instead of happening immediately as in the single-hit paths.
        /// </summary>
        protected void CallbackSelecaoPessoaCommandParameter(PessoaDto pessoa)
        {
            CallbackPessoa(pessoa);
            DormirAsync(300, x => { FocoNoGravar = !FocoNoGravar; });
        }

        #endregion

        #region Properties
        public bool FocoNoCpfPessoa
        {
            get { return GetProperty(() => FocoNoCpfPessoa); }
            set { SetProperty(() => FocoNoCpfPessoa, value); }
        }

        public bool FocoNoGravar
        {
            get { return GetProperty(() => FocoNoGravar); }
            set { SetProperty(() => FocoNoGravar, value); }
        }

        public bool FocoNoNomePessoa
        {
            get { return GetProperty(() => FocoNoNomePessoa); }
            set { SetProperty(() => FocoNoNomePessoa, value); }
        }

        public bool EncontrouCadastroPessoa
        {
            get { return GetProperty(() => EncontrouCadastroPessoa); }
            set { SetProperty(() => EncontrouCadastroPessoa, value); }
        }

        public string CpfPessoa
        {
            get { return GetProperty(() => CpfPessoa); }
            set { SetProperty(() => CpfPessoa, value); }
        }

        public PessoaRestaurante Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value); }
        }

        /// <summary>
        /// Cliente and TabelaPreco are read with ?., so a person without client data gets null
        /// price table id and description rather than an exception.
        /// </summary>
        private void PreencherPessoa(PessoaDto pessoaDto)
        {
            Pessoa = new PessoaRestaurante(pessoaDto.Id,
                                           pessoaDto.Nome,
                                           pessoaDto.CpfCnpjFormatado,
                                           string.IsNullOrEmpty(pessoaDto.CelularesToText) ? pessoaDto.TelefonePrincipal.ToText : pessoaDto.CelularesToText,
                                           pessoaDto.Cliente?.TabelaPreco?.Id,
                                           pessoaDto.Cliente?.TabelaPreco?.Descricao);
        }

        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            set { SetProperty(() => NomePessoa, value); }
        }

        public string TelefonePessoa
        {
            get { return GetProperty(() => TelefonePessoa); }
            set { SetProperty(() => TelefonePessoa, value); }
        }

        /// <summary>
        /// False both when no person is set and when the person has no price table reference.
        /// </summary>
        public bool TabelaPrecoIndicada => Pessoa.IsNotNull() && !string.IsNullOrEmpty(Pessoa.TabelaPrecoReferencia);
        #endregion

        #region Methods

        /// <summary>
        /// Declared async void, so callers cannot await it. The try still catches failures from the
        /// awaited AdicionarAsync because they resume inside this method.
        /// </summary>
        public async void Gravar()
        {
            try
            {
                // A person already found by a search goes straight to the table/account panel
                // without any registration.
                if(EncontrouCadastroPessoa)
                {
                    _seletor.Selecionar<PainelMesaConta>();
                    return;
                }

                // With all three fields empty, registration is skipped and the flow falls through
                // to the panel switch, keeping whatever Pessoa already holds, possibly null.
                if (!string.IsNullOrEmpty(CpfPessoa) || !string.IsNullOrEmpty(NomePessoa) || !string.IsNullOrEmpty(TelefonePessoa))
                {
                    // Short-circuit order matters. The duplicate query runs only when the user may
                    // add people, and the confirmation dialog appears only when the document is
                    // not a duplicate. The duplicate check is sent CpfPessoa even when only the
                    // name or phone was typed.
                    if (!DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Pessoa, MelriRa.Infrastructure.Crosscutting.Right.Adicionar>()
                        || DadosSistema.GetService().Canal<IPessoaModuleService, bool>(service => service.VerificarDuplicidadeDocumento(CpfPessoa))
                        || DialogoFactory.MostrarDialogoSimNao("Deseja cadastrar a pessoa indicada como cliente?") != MessageBoxResult.Yes)
                    {
                        // Falls back to an unregistered customer with an empty id, built from the
                        // raw typed values, so the order can proceed without a record.
                        Pessoa = new PessoaRestaurante(string.Empty, NomePessoa, CpfPessoa, TelefonePessoa, string.Empty, string.Empty); ;
                        _seletor.Selecionar<PainelMesaConta>();
                        return;
                    }

                    // A missing name is replaced by the placeholder "Nome não preenchido". The
                    // classification is fixed to Cliente and the operation indicator to code -1.
                    var pessoaDto = new PessoaDto
                    {
                        Nome = string.IsNullOrEmpty(NomePessoa) ? "Nome não preenchido" : NomePessoa,
                        Classificacao = new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes.ClassificacaoDto { Codigo = (short)MelriRa.Domain.Core.TipoClassificacao.Cliente },
                        IndicadorOperacao = new CodigoDescricaoDto { Codigo = -1, Descricao = "Não definido" }
                    };

                    // Only when a CPF was typed does the new person receive Fisica, Cliente and
                    // gender code 0, plus a main address copied from the logged-in company with
                    // null parts turned into empty strings.
                    if (!string.IsNullOrEmpty(CpfPessoa))
                    {
                        pessoaDto.Cpf = CpfPessoa;
                        pessoaDto.Fisica = new FisicaDto();
                        pessoaDto.Cliente = new ClienteDto();
                        pessoaDto.Fisica.Genero = new GeneroDto { Codigo = 0 };
                        pessoaDto.EnderecoPrincipal = new EnderecoDto
                        {
                            Logradouro = DadosSistema.EmpresaLogada.Logradouro.ToStringEmptyWhenNull(),
                            Bairro = DadosSistema.EmpresaLogada.Bairro.ToStringEmptyWhenNull(),
                            Cep = DadosSistema.EmpresaLogada.Cep.ToStringEmptyWhenNull(),
                            Complemento = DadosSistema.EmpresaLogada.Complemento.ToStringEmptyWhenNull(),
                            Numero = DadosSistema.EmpresaLogada.Numero.ToStringEmptyWhenNull(),
                            Municipio = MunicipioProjection.ProjectedAsDto(DadosSistema.EmpresaLogada.Municipio)
                        };
                    }

                    if (!string.IsNullOrEmpty(TelefonePessoa))
                    {
                        // The typed phone is stored as the only mobile number, without the digit
                        // stripping used by the phone search.
                        pessoaDto.Celulares = new List<TelefoneDto> { new TelefoneDto { Numero = TelefonePessoa } };
                    }

                    if (string.IsNullOrEmpty(pessoaDto.Id))
                    {
                        // The record returned by the service, not the local DTO, becomes Pessoa,
                        // so its id and formatted values come from the server.
                        var pessoa = await _service.Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AdicionarAsync(pessoaDto));
                        PreencherPessoa(pessoa);
                    }
                }

                _seletor.Selecionar<PainelMesaConta>();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, string.Empty);
            }
        }

        /// <summary>
        /// Reads the comanda number and table number from sibling panels, plus the logged user's
        /// PessoaReferencia, and asks the restaurant service for the items of this customer's last
        /// order.
        /// </summary>
        public async void ImportarUltimoPedido()
        {
            try
            {
                var numeroComanda = _seletor.Get<PainelInformarMesaConta>().Numero;
                var numeroMesa = _seletor.Get<PainelIndicarMesa>().NumeroMesa;
                var usuario = _usuarioRepositoryRead.PorNome(DadosSistema.NomeUsuario);
                var itensUltimoPedido = await _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service => service.ObterUltimoPedido(numeroComanda, numeroMesa, CpfPessoa, usuario?.PessoaReferencia.ToStringEmptyWhenDefault()));

                // A null or empty result only shows a message; the panel does not change.
                if (itensUltimoPedido.IsNull() || !itensUltimoPedido.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Não foram encontrados pedidos para esse cliente.");
                    return;
                }

                // Items are split by GeradoItemPedido into two lazily filtered sequences over the
                // same result, handed to PainelMesaConta before that panel is selected.
                await _seletor.Get<PainelMesaConta>().AdicionarItensReplicandoUltimoPedido(
                    itensUltimoPedido.Where(x => x.GeradoItemPedido),
                    itensUltimoPedido.Where(x => !x.GeradoItemPedido));

                _seletor.Selecionar<PainelMesaConta>();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, string.Empty);
            }
        }

        /// <summary>
        /// Gathers the same inputs as ImportarUltimoPedido, but passes them to the search panel and
        /// switches to it instead of fetching the items here.
        /// </summary>
        public void PesquisarUltimosPedidos()
        {
            try
            {
                var numeroComanda = _seletor.Get<PainelInformarMesaConta>().Numero;
                var numeroMesa = _seletor.Get<PainelIndicarMesa>().NumeroMesa;
                var usuario = _usuarioRepositoryRead.PorNome(DadosSistema.NomeUsuario);
                _seletor.Get<PainelPesquisarUltimasMesaConta>().Preencher(CpfPessoa, numeroComanda, numeroMesa, usuario?.PessoaReferencia.ToStringEmptyWhenDefault());
                _seletor.Selecionar<PainelPesquisarUltimasMesaConta>();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, string.Empty);
            }
        }

        public void FecharMethod()
        {
        }

        /// <summary>
        /// Each time the panel loads, it resets the shared title panel's text.
        /// </summary>
        public void Load()
        {
            _seletor.Get<IPainelTitulo>().AlterarTitulo("Selecione uma pessoa para continuar");
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// Always allows leaving the panel, whatever has been typed.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        /// <summary>
        /// Clears the person and all typed fields and resets the found flag, so a later Gravar
        /// treats the panel as empty. RemoverPessoa delegates here.
        /// </summary>
        public void Limpar()
        {
            Pessoa = null;
            NomePessoa = string.Empty;
            TelefonePessoa = string.Empty;
            CpfPessoa = string.Empty;
            EncontrouCadastroPessoa = false;
        }

        #endregion

        #region Interface
        public ICommand PesquisarTelefonePessoaCommand { get; set; }
        public ICommand PesquisarCpfPessoaCommand { get; set; }
        public ICommand PesquisarNomePessoaCommand { get; set; }
        public ICommand RemoverPessoaCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand ImportarUltimoPedidoCommand { get; set; }
        public ICommand PesquisarUltimosPedidoCommand { get; set; }

        /// <summary>
        /// Replaces Pessoa only. The text fields and EncontrouCadastroPessoa stay as they were, so
        /// Gravar still decides based on them.
        /// </summary>
        public void IndicarPessoa(PessoaRestaurante pessoaRestaurante)
        {
            Pessoa = pessoaRestaurante;
        }

        /// <summary>
        /// Controls what ProcessarRetornoPesquisa does when a name search returns several people.
        /// </summary>
        public void SetarBloquearNavegacaoPessoa(bool bloquearNavegacaoPessoa)
        {
            _bloquearNavegacaoPessoa = bloquearNavegacaoPessoa;
        }
        #endregion
    }
}
