/*
 * Backs the right-hand panel that registers a new service-order DAV. Preencher resets the form
 * from a MovimentacaoDto and builds the option lists. The user then picks an object, a customer, a
 * technician, a vendor and a price table, and F7 copies all of it back into Movimentacao and sends
 * it to the service. Choosing an object can pull in its referenced customer, and setting a
 * customer runs financial checks that may clear it again. Clearing a name field removes the
 * matching person, subject to a permission check. After a save or a close, control returns through
 * the two panel selectors to the service-order list and its right panel.
 */
using DevExpress.Mvvm;
using Otus.Application.Core.Extensions;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels.CamposPersonalizado;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using IndicadoresPresencaCompradorDados = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.IndicadoresPresencaComprador;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    /// <summary>
    /// Fields are read and written through GetProperty/SetProperty. Preencher gives Movimentacao,
    /// the person fields and the option lists their values, and ProjectedAsViewModel, called from
    /// it, creates the objects that UnLoad later disposes.
    /// </summary>
    public class PainelDireitoFichaOrdemServico : UpdateViewBindableBase, IPainel
    {
        #region Fields

        /// <summary>
        /// Remote service gateway; every lookup and the final save go through its Canal method,
        /// each call naming the service contract it needs.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Selector for the right-side panels; Voltar leaves this panel, and Get reaches the
        /// service-order right panel for focus changes.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Selector for the left-side panels, used to reach the service-order list so a saved order
        /// can be added and the list repositioned on close.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Navigation callback from the owner; it receives a SelecaoCommandParameter naming the
        /// list view to open and the callback to run on selection.
        /// </summary>
        private readonly Action<object> _navegar;

        #endregion Fields

        #region Constructors

        public PainelDireitoFichaOrdemServico(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, Action<object> navegar)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _navegar = navegar;

            Titulo = "DAV - Ordem de serviço";
            // F7 saves, and its can-execute is PodeGravar, so the command stays disabled until
            // both an object and a customer are chosen.
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
            PesquisarObjetoCommand = new DelegateCommand(PesquisarObjeto);
            // Each remove command is enabled only while its field holds a real entry rather than
            // the matching null object.
            RemoverTecnicoCommand = new DelegateCommand(RemoverTecnico, PodeRemoverTecnico);
            RemoverVendedorCommand = new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
            RemoverObjetoCommand = new DelegateCommand(RemoverObjeto, PodeRemoverObjeto);
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        #endregion Constructors

        #region Methods

        private bool PodeRemoverTecnico()
        {
            return Tecnico.IsNotNull() && Tecnico.IsNot<TecnicoDtoNull>();
        }

        private void RemoverTecnico()
        {
            // Only an already assigned PessoaDto needs the permission check. A removal blocked
            // there leaves Tecnico unchanged, which RemoverTecnicoQuandoNomeApagado detects in
            // order to restore the typed name.
            if (Tecnico.IsExactlyObject<PessoaDto>())
            {
                if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
                {
                    return;
                }
            }

            // Assigning the null object also rewrites NomeTecnico through the Tecnico setter.
            Tecnico = new PessoaDtoNull();
        }

        private bool PodeRemoverVendedor()
        {
            return Vendedor.IsNotNull() && Vendedor.IsNot<VendedorDtoNull>();
        }

        private void RemoverVendedor()
        {
            // Same rule as technician removal: replacing a real vendor needs the permission,
            // otherwise nothing changes.
            if (Vendedor.IsExactlyObject<PessoaDto>())
            {
                if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
                {
                    return;
                }
            }

            Vendedor = new PessoaDtoNull();
        }

        private bool PodeRemoverObjeto()
        {
            return Objeto.IsNotNull() && Objeto.IsNot<ObjetoDtoNull>();
        }

        private void RemoverObjeto()
        {
            // The search text is cleared together with the object, so the next search starts empty
            // and PesquisarObjeto falls back to listing by the customer's Id.
            Objeto = new ObjetoDtoNull();
            InformacaoPesquisa = string.Empty;
        }

        private bool PodeRemoverTabelaPreco()
        {
            return TabelaPreco.IsNotNull() && TabelaPreco.IsNot<TabelaPrecoDtoNull>();
        }

        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();
        }

        #region F7 - GRAVAR

        /// <summary>
        /// Copies the form into Movimentacao, adds it through the service and hands the returned
        /// movement to the left list. Any failure is shown by HelperException and the panel stays
        /// in place, since Voltar is never reached.
        /// </summary>
        private async Task Gravar()
        {
            try
            {
                #region OBTER MOVIMENTACAO

                // The order always carries exactly one object entry, built from this panel's
                // object, defect, custom-field values and warranty fields.
                var movimentacaoObjetoDto = new MovimentacaoObjetoDto
                {
                    Defeito = Defeito,
                    Objeto = Objeto,
                    Personalizado = PersonalizadoViewModel.ObterDto(),
                    DataGarantia = DataGarantia,
                    PossuiGarantia = PossuiGarantia
                };

                // Replaces any objects already on Movimentacao rather than appending to them.
                Movimentacao.Objetos = new List<MovimentacaoObjetoDto> { movimentacaoObjetoDto };
                // The scheduling time from the form is stored as the receipt time.
                Movimentacao.DataHoraRecebimento = DataHoraAgendamento;
                Movimentacao.DataHoraPrevisao = DataHoraPrevisao;
                Movimentacao.Pessoa = Pessoa;
                Movimentacao.TecnicoResponsavel = Tecnico;
                Movimentacao.VendedorResponsavel = Vendedor;
                Movimentacao.TabelaPreco = TabelaPreco;
                Movimentacao.CalculadoPeloSistema = true;
                Movimentacao.TipoDavOs = TiposDavOs.ItemSelecionado;
                // IndicadorOperacao is already kept in sync by the subscription set up in
                // ProjectedAsViewModel; this assignment sets it again from the current selection.
                Movimentacao.IndicadorOperacao = IndicadoresOperacao.ItemSelecionado;
                Movimentacao.IndicadorPresencaComprador = IndicadoresPresencaComprador.ItemSelecionado;
                // Payments start as an empty list, so this panel never sends payment entries.
                Movimentacao.PagamentosRecebimentos = new List<PagamentoRecebimentoDto>();

                #endregion

                var result = await _service.Canal((IDocumentoAuxiliarOrdemServicoModuleService service) => service.AdicionarAsync(Movimentacao));
                // The flag is also set on the returned copy, so the movement added to the list
                // below carries it whatever the service returned.
                result.CalculadoPeloSistema = true;

                // Leaves this panel first, then moves focus to printing on the service-order right
                // panel, and finally inserts the new order into the left list.
                _seletorDireito.Voltar();
                _seletorDireito.Get<PainelDireitoOrdemServico>().SetarFocoImprimir();
                _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AdicionarOs(result);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        private bool PodeGravar()
        {
            return Objeto.IsNot<ObjetoDtoNull>() && Pessoa.IsNot<PessoaDtoNull>();
        }

        #endregion F7 - GRAVAR

        #region Fechar

        /// <summary>
        /// Closes without saving: the list moves to its first row and focus goes back to the
        /// add-DAV-OS action. The null-conditional calls let either panel be absent before Voltar
        /// leaves this one.
        /// </summary>
        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>()?.OrdensServico.PosicionarNoPrimeiro();
            _seletorDireito.Get<PainelDireitoOrdemServico>()?.SetarFocoAdicionarDavOs(change: true);
            _seletorDireito.Voltar();
        }

        #endregion Fechar

        #region Pesquisar

        private void PesquisarObjeto()
        {
            try
            {
                // The parameter opens ObjetoListaView and routes the chosen item to
                // CallbackObjeto.
                var parametro = new SelecaoCommandParameter<ObjetoDto>("ObjetoListaView",
                    CallbackObjeto, true);

                // With no text typed, the list is opened with the current customer's Id as its
                // search value instead of running a query.
                if (string.IsNullOrWhiteSpace(InformacaoPesquisa))
                {
                    parametro.AdicionarParametro("InformacaoPesquisa", Pessoa.Id);
                    _navegar.Invoke(parametro);
                    return;
                }

                parametro.AdicionarParametro("InformacaoPesquisa", InformacaoPesquisa);
                // The service call is waited on synchronously through Result, with arguments 1 and
                // 100, so this method blocks until it returns; a failure surfaces here and is
                // caught below.
                var pesquisa = _service.Canal((IObjetoModuleService service) => service.PesquisarAtivosAsync(InformacaoPesquisa, 1, 100)).Result;

                // Exactly one hit is taken at once. Zero or several hits open the list with the
                // typed text so the user can pick or refine.
                if (pesquisa.Lista.Count() == 1)
                {
                    CallbackObjeto(pesquisa.Lista.FirstOrDefault() as ObjetoDto);
                }
                else
                {
                    _navegar.Invoke(parametro);
                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Applies a chosen object by showing its text and storing it. When the object points at a
        /// person, that person becomes the customer, along with the customer's vendor and price
        /// table; then focus moves.
        /// </summary>
        private void CallbackObjeto(ObjetoDto objetoDto)
        {
            InformacaoPesquisa = objetoDto.ToText;
            Objeto = objetoDto;

            // An object with a referenced person overrides whatever customer was chosen before.
            if (objetoDto.PessoaReferencia.IsObjectIdDefaultOrEmpty().IsNot())
            {
                // Assigning Pessoa runs its setter, which may show financial alerts and can set it
                // back to the null object; the Cliente reads below then run on that object.
                Pessoa = _service.Canal((IPessoaModuleService x) => x.ObterPessoaPorId(objetoDto.PessoaReferencia));

                // The vendor is replaced only when the client record names one, and the price
                // table only when the client has one; otherwise the current values stay.
                if (Pessoa.Cliente.VendedorReferencia.IsObjectIdDefaultOrEmpty().IsNot())
                {
                    var vendedor = _service.Canal((IPessoaModuleService service) => service.ObterPessoaPorId(Pessoa.Cliente.VendedorReferencia));
                    Vendedor = vendedor;
                }

                if (Pessoa.Cliente.TabelaPreco.IsNot<TabelaPrecoDtoNull>())
                {
                    TabelaPreco = Pessoa.Cliente.TabelaPreco;
                }

                // FocoNoDefeito is inverted rather than set to true, so each request is a real
                // value change that a binding sees every time. The delay comes from
                // DormirAsync(100, ...).
                DormirAsync(100, x =>
                {
                    FocoNoDefeito = !FocoNoDefeito;
                });

                return;
            }

            // Without a referenced person, focus goes to the customer field if no customer is
            // chosen yet, and otherwise to the defect field.
            if (Pessoa.IsExactlyObject<PessoaDtoNull>())
            {
                DormirAsync(100, x =>
                {
                    FocoNaPessoa = !FocoNaPessoa;
                });

                return;
            }

            DormirAsync(100, x =>
            {
                FocoNoDefeito = !FocoNoDefeito;
            });
        }

        #endregion Pesquisar

        #region Preencher

        /// <summary>
        /// Resets the form for a new order. Dates, defect, object, warranty and search text are
        /// cleared, while customer, technician, vendor and price table are copied from
        /// movimentacaoDto.
        /// </summary>
        public void Preencher(MovimentacaoDto movimentacaoDto)
        {
            DataHoraAgendamento = DateTime.Now;
            // The forecast is the scheduling time plus the configured default term. With a term of
            // 3, an order scheduled now is forecast for the same time three days later.
            DataHoraPrevisao = DataHoraAgendamento.AddDays(ConfiguracaoDto.Saida.DiasPrazoPadraoDavDavOs.Valor);
            Defeito = string.Empty;
            // The Pessoa setter runs its financial checks at this point, so alerts may appear
            // while the form is being filled.
            Pessoa = movimentacaoDto.Pessoa;
            Tecnico = movimentacaoDto.TecnicoResponsavel;
            Vendedor = movimentacaoDto.VendedorResponsavel;
            TabelaPreco = movimentacaoDto.TabelaPreco;
            Objeto = new ObjetoDtoNull();
            DataGarantia = DateTime.Today;
            PossuiGarantia = false;
            InformacaoPesquisa = string.Empty;
            // Movimentacao is stored last because ProjectedAsViewModel reads it to build the
            // custom fields and option lists.
            Movimentacao = movimentacaoDto;
            ProjectedAsViewModel();
        }

        /// <summary>
        /// Applies the first object already on the movement, if there is one and it is not the null
        /// object; any other entries are ignored.
        /// </summary>
        public void PreencherObjeto(MovimentacaoDto movimentacaoDto)
        {
            // The == true comparison turns a missing list or a missing first entry into false
            // instead of null.
            if (movimentacaoDto.Objetos?.FirstOrDefault()?.Objeto.IsNot<ObjetoDtoNull>() == true)
            {
                CallbackObjeto(movimentacaoDto.Objetos.FirstOrDefault().Objeto);
            }
        }

        #endregion Preencher

        #endregion Methods

        #region Properties

        public MovimentacaoDto Movimentacao
        {
            get { return GetProperty(() => Movimentacao); }
            set { SetProperty(() => Movimentacao, value); }
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        /// <summary>
        /// Flip-only trigger properties: their value carries no meaning, only the change does; see
        /// CallbackObjeto.
        /// </summary>
        public bool FocoNoDefeito
        {
            get { return GetProperty(() => FocoNoDefeito); }
            set { SetProperty(() => FocoNoDefeito, value); }
        }

        public bool FocoNaPessoa
        {
            get { return GetProperty(() => FocoNaPessoa); }
            set { SetProperty(() => FocoNaPessoa, value); }
        }

        public Lista<CodigoDescricaoDto> TiposDavOs
        {
            get { return GetProperty(() => TiposDavOs); }
            set { SetProperty(() => TiposDavOs, value); }
        }

        public ObjetoDto Objeto
        {
            get { return GetProperty(() => Objeto); }
            set { SetProperty(() => Objeto, value); }
        }

        /// <summary>
        /// A new parameter is built on each read, and choosing from PessoaListaView calls
        /// SelecionouPessoa.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter => new SelecaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, true);

        /// <summary>
        /// Sets the customer, takes the vendor and price table from the client record when it names
        /// them, recomputes both tax indicators for the new customer, and moves focus to the
        /// defect.
        /// </summary>
        private void SelecionouPessoa(PessoaDto pessoaDto)
        {
            Pessoa = pessoaDto;

            if (pessoaDto.Cliente.VendedorReferencia.IsObjectIdDefaultOrEmpty().IsNot())
            {
                var vendedor = _service.Canal((IPessoaModuleService service) => service.ObterPessoaPorId(pessoaDto.Cliente.VendedorReferencia));
                Vendedor = vendedor;
            }

            if (pessoaDto.Cliente.TabelaPreco.IsNot<TabelaPrecoDtoNull>())
            {
                TabelaPreco = pessoaDto.Cliente.TabelaPreco;
            }

            // The indicators run after Pessoa is assigned, so they see the null object if the
            // setter's checks rejected the chosen person.
            AtualizarIndicadorPresencaComprador();
            AtualizarIndicadorOperacao();

            DormirAsync(100, x =>
            {
                FocoNoDefeito = !FocoNoDefeito;
            });
        }

        /// <summary>
        /// When the value changes, the name text is refreshed and the financial checks run. Those
        /// checks can assign the null object, which re-enters this setter.
        /// </summary>
        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set
            {
                SetProperty(() => Pessoa, value, () =>
                {
                    NomePessoa = Pessoa.ToText;
                    ValidarFinanceiroPessoa();
                });
            }
        }

        /// <summary>
        /// Clearing this text removes the customer; any other edit only updates the text and leaves
        /// Pessoa as is.
        /// </summary>
        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            set
            {
                SetProperty(() => NomePessoa, value, () =>
                {
                    RemoverQuandoNomeApagado(NomePessoa,
                        obter: () => Pessoa,
                        setar: x => Pessoa = x);
                });
            }
        }

        public ICommand PesquisarPessoaCommand => new DelegateCommand<ICommand>(PesquisarPessoa);

        /// <summary>
        /// Runs the shared person search with the typed name across all person kinds, sending the
        /// result to SelecionouPessoa.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await
            PesquisaPessoa.ExecutarAsync(
                informacaoPesquisa: NomePessoa,
                tipoPessoaCadastro: TipoPessoaCadastro.Nenhum,
                callback: SelecionouPessoa,
                navegar: parametro => navegarCommand.Execute(parametro),
                podeNaoSelecionarPessoa: true);
        }

        /// <summary>
        /// Acts only when the text is null or empty and a real person is set, in which case it
        /// replaces that person with the null object.
        /// </summary>
        private static void RemoverQuandoNomeApagado(string nome, Func<PessoaDto> obter, Action<PessoaDto> setar)
        {
            if (nome.IsNullOrEmpty() && obter().IsNot<PessoaDtoNull>())
            {
                setar(new PessoaDtoNull());
            }
        }

        /// <summary>
        /// Runs after each NomeTecnico change; it proceeds only when the name was emptied while a
        /// real technician is set.
        /// </summary>
        private void RemoverTecnicoQuandoNomeApagado()
        {
            if (NomeTecnico.IsNullOrEmpty().IsNot() || Tecnico.Is<PessoaDtoNull>())
            {
                return;
            }

            RemoverTecnico();

            // If RemoverTecnico was refused, Tecnico is still set. The name is written back, and
            // after DormirAsync(50, ...) a change notification is raised again so the view shows
            // the restored name.
            if (Tecnico.Is<PessoaDtoNull>())
            {
                return;
            }

            NomeTecnico = Tecnico.Nome;

            DormirAsync(50, x => RaisePropertyChanged(() => NomeTecnico));
        }

        /// <summary>
        /// Vendor counterpart of RemoverTecnicoQuandoNomeApagado, with the same handling when
        /// removal is refused.
        /// </summary>
        private void RemoverVendedorQuandoNomeApagado()
        {
            if (NomeVendedor.IsNullOrEmpty().IsNot() || Vendedor.Is<PessoaDtoNull>())
            {
                return;
            }

            RemoverVendedor();

            if (Vendedor.Is<PessoaDtoNull>())
            {
                return;
            }

            NomeVendedor = Vendedor.Nome;

            DormirAsync(50, x => RaisePropertyChanged(() => NomeVendedor));
        }

        /// <summary>
        /// Runs on every customer change: a segmentation alert, a notice about service credits,
        /// then the overdue-balance gate. The first two only inform; the last can clear the
        /// customer.
        /// </summary>
        private void ValidarFinanceiroPessoa()
        {
            if (Pessoa.Segmentacao.IsNotNull() &&
                Pessoa.Segmentacao.IsNot<SegmentacaoDtoNull>() &&
                Pessoa.Segmentacao.AlertarOperadorAoIndicarNaMovimentacao)
            {
                DialogoFactory.MostrarDialogoConfirma($"Você está indicando uma pessoa que possui segmentação:\n{Pessoa.Segmentacao.SegmentacaoToText}", false, HorizontalAlignment.Left);
            }

            if (Pessoa.CreditosServicos.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("O cliente selecionado possui créditos em serviços, para utilizar esses créditos gere o DAV-OS atráves do cadastro do cliente.", false);
            }

            // A missing client record, or an overdue value of zero or less, ends the checks here.
            if (Pessoa.Cliente.Is<ClienteDtoNull>() || Pessoa.Cliente.ValorEmAtraso <= 0)
            {
                return;
            }

            // When the overdue-alert setting is on, any answer other than OK clears the customer
            // and stops.
            if (ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor &&
                DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(Pessoa.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!") != MessageBoxResult.OK)
            {
                Pessoa = new PessoaDtoNull();
                return;
            }

            // An overdue customer is kept only if the operator holds this permission, whether or
            // not the alert setting is on; otherwise the customer is cleared.
            if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>().IsNull())
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        public Lista<CodigoDescricaoDto> IndicadoresPresencaComprador
        {
            get { return GetProperty(() => IndicadoresPresencaComprador); }
            set { SetProperty(() => IndicadoresPresencaComprador, value); }
        }

        public Lista<CodigoDescricaoDto> IndicadoresOperacao
        {
            get { return GetProperty(() => IndicadoresOperacao); }
            set { SetProperty(() => IndicadoresOperacao, value); }
        }

        /// <summary>
        /// Picks the buyer-presence indicator from the customer and the company. It does nothing
        /// before ProjectedAsViewModel has created the list.
        /// </summary>
        public void AtualizarIndicadorPresencaComprador()
        {
            if (IndicadoresPresencaComprador.IsNull())
            {
                return;
            }

            // With no customer the first entry is selected, but the checks below still run and can
            // move the selection.
            if (Pessoa.Is<PessoaDtoNull>())
            {
                IndicadoresPresencaComprador.PosicionarNoPrimeiro();
            }

            // When the company's emitter reports IsEcommerce, code 2 is selected and the method
            // ends here.
            if (Movimentacao.Empresa.Juridica?.Emitente?.IsEcommerce == true)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 2);
                return;
            }

            // Compares the state abbreviations of the customer's and the company's main addresses,
            // where a value missing on only one side counts as different. A null against a set
            // abbreviation selects code 9; equal abbreviations, or both missing, select code 1.
            if (Pessoa.EnderecoPrincipal?.Municipio?.UF?.Sigla != Movimentacao.Empresa.EnderecoPrincipal?.Municipio?.UF?.Sigla)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 9);
            }
            else
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 1);
            }
        }

        /// <summary>
        /// Chooses the operation indicator. The customer's own indicator wins when it has a
        /// description; otherwise the code comes from whether the customer is foreign and from the
        /// classification code.
        /// </summary>
        public void AtualizarIndicadorOperacao()
        {
            if (IndicadoresOperacao.IsNull())
            {
                return;
            }

            if (Pessoa.Is<PessoaDtoNull>())
            {
                IndicadoresOperacao.PosicionarNoPrimeiro();
                return;
            }

            if (Pessoa.IndicadorOperacao.Descricao.IsNullOrEmpty().IsNot())
            {
                IndicadoresOperacao.Posicionar(x => x.Codigo == Pessoa.IndicadorOperacao.Codigo);
            }
            else
            {
                // Only a customer whose Estrangeiro is not exactly an EstrangeiroDto can get code
                // 1, and only for classification codes 6, 7 or 8; every other case selects code 0.
                if (Pessoa.Estrangeiro.IsExactlyObject<EstrangeiroDto>().IsNot())
                {
                    if (Pessoa.Classificacao.Codigo == 6 || Pessoa.Classificacao.Codigo == 7 || Pessoa.Classificacao.Codigo == 8)
                    {
                        IndicadoresOperacao.Posicionar(x => x.Codigo == 1);
                    }
                    else
                    {
                        IndicadoresOperacao.Posicionar(x => x.Codigo == 0);
                    }
                }
                else
                {
                    IndicadoresOperacao.Posicionar(x => x.Codigo == 0);
                }
            }
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public PersonalizadoViewModel PersonalizadoViewModel
        {
            get { return GetProperty(() => PersonalizadoViewModel); }
            set { SetProperty(() => PersonalizadoViewModel, value); }
        }

        public string Defeito
        {
            get { return GetProperty(() => Defeito); }
            set { SetProperty(() => Defeito, value); }
        }

        public bool PossuiGarantia
        {
            get { return GetProperty(() => PossuiGarantia); }
            set { SetProperty(() => PossuiGarantia, value); }
        }

        public DateTime DataGarantia
        {
            get { return GetProperty(() => DataGarantia); }
            set { SetProperty(() => DataGarantia, value); }
        }

        public DateTime DataHoraPrevisao
        {
            get { return GetProperty(() => DataHoraPrevisao); }
            set { SetProperty(() => DataHoraPrevisao, value); }
        }

        public DateTime DataHoraAgendamento
        {
            get { return GetProperty(() => DataHoraAgendamento); }
            set { SetProperty(() => DataHoraAgendamento, value); }
        }

        /// <summary>
        /// Selecting from PessoaListaView applies ValidacaoTecnico, so only people with a
        /// technician record reach SetarTecnico.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> TecnicoCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SetarTecnico, ValidacaoTecnico);

        private ValidateParameterPessoa<PessoaDto> ValidacaoTecnico
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(
                    validacao: pessoa => pessoa.Fisica.Tecnico.IsNot<TecnicoDtoNull>(),
                    msg: "Selecione um cadastro do tipo 'Técnico'!", tipoPessoaCadastro: TipoPessoaCadastro.Tecnico);
            }
        }

        /// <summary>
        /// Replacing a real technician with a different one needs the permission; reselecting the
        /// same Id or filling an empty slot does not. On refusal nothing changes and focus stays
        /// put.
        /// </summary>
        private void SetarTecnico(PessoaDto tecnico)
        {
            if (
                Tecnico.IsExactlyObject<PessoaDto>() &&
                Tecnico.Id != tecnico.Id &&
                AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
            {
                return;
            }

            Tecnico = tecnico;

            DormirAsync(100, x =>
            {
                FocoNoDefeito = !FocoNoDefeito;
            });
        }

        /// <summary>
        /// Every change rewrites NomeTecnico, which runs RemoverTecnicoQuandoNomeApagado. That
        /// handler returns at once when the text is not empty or Tecnico is the null object.
        /// </summary>
        public PessoaDto Tecnico
        {
            get { return GetProperty(() => Tecnico); }
            set
            {
                SetProperty(() => Tecnico, value, () =>
                {
                    NomeTecnico = Tecnico.ToText;
                });
            }
        }

        public string NomeTecnico
        {
            get { return GetProperty(() => NomeTecnico); }
            set { SetProperty(() => NomeTecnico, value, RemoverTecnicoQuandoNomeApagado); }
        }

        public ICommand PesquisarTecnicoCommand => new DelegateCommand<ICommand>(PesquisarTecnico);

        /// <summary>
        /// Searches technicians from the typed name, validates with ValidacaoTecnico, and passes
        /// the current technician's Id, or null when Tecnico is null.
        /// </summary>
        private async void PesquisarTecnico(ICommand navegarCommand)
        {
            await
                PesquisaPessoa.ExecutarAsync(
                    informacaoPesquisa: NomeTecnico,
                    tipoPessoaCadastro: TipoPessoaCadastro.Tecnico,
                    callback: SetarTecnico,
                    navegar: parametro => navegarCommand.Execute(parametro),
                    validate: ValidacaoTecnico,
                    momentoMovimento: Tecnico?.Id);
        }

        public SelecaoCommandParameter<PessoaDto> VendedorCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SetarVendedor, ValidacaoVendedor);

        private ValidateParameterPessoa<PessoaDto> ValidacaoVendedor
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(
                    validacao: pessoa => pessoa.Fisica.Vendedor.IsNot<VendedorDtoNull>(),
                    msg: "Selecione um cadastro do tipo 'Vendedor'!", tipoPessoaCadastro: TipoPessoaCadastro.Vendedor);
            }
        }

        /// <summary>
        /// Same permission rule as SetarTecnico, applied to the vendor.
        /// </summary>
        private void SetarVendedor(PessoaDto vendedor)
        {
            if (
                Vendedor.IsExactlyObject<PessoaDto>() &&
                Vendedor.Id != vendedor.Id &&
                AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
            {
                return;
            }

            Vendedor = vendedor;

            DormirAsync(100, x =>
            {
                FocoNoDefeito = !FocoNoDefeito;
            });
        }

        /// <summary>
        /// Each change rewrites NomeVendedor from the new value's text.
        /// </summary>
        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set { SetProperty(() => Vendedor, value, () => NomeVendedor = Vendedor.ToText); }
        }

        public string NomeVendedor
        {
            get { return GetProperty(() => NomeVendedor); }
            set { SetProperty(() => NomeVendedor, value, RemoverVendedorQuandoNomeApagado); }
        }

        public ICommand PesquisarVendedorCommand => new DelegateCommand<ICommand>(PesquisarVendedor);

        private async void PesquisarVendedor(ICommand navegarCommand)
        {
            await
                PesquisaPessoa.ExecutarAsync(
                    informacaoPesquisa: NomeVendedor,
                    tipoPessoaCadastro: TipoPessoaCadastro.Vendedor,
                    callback: SetarVendedor,
                    navegar: parametro => navegarCommand.Execute(parametro),
                    validate: ValidacaoVendedor,
                    momentoMovimento: Vendedor?.Id);
        }

        /// <summary>
        /// Any chosen price table is taken without validation or a permission check.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter => new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", tabelaPreco => { TabelaPreco = tabelaPreco; }, true);

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        /// <summary>
        /// Builds the custom-field view model and the three option lists from static data,
        /// selecting entries from Movimentacao's current codes.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            PersonalizadoViewModel = new PersonalizadoViewModel(Movimentacao.Personalizado);
            PersonalizadoViewModel.ProjectedAsViewModel();

            TiposDavOs = new Lista<CodigoDescricaoDto>();
            TiposDavOs.Adicionar(TipoDavOs.TiposDavOs.Dados.ProjectedAsCollectionDto());
            // A type code above zero selects the matching entry; zero or less selects the first.
            if (Movimentacao.TipoDavOs.Codigo > 0)
            {
                TiposDavOs.Posicionar(x => x.Codigo == Movimentacao.TipoDavOs.Codigo);
            }
            else
            {
                TiposDavOs.PosicionarNoPrimeiro();
            }

            // Only presence indicators that implement INotaFiscalEletronica are offered.
            var indicadoresPresenca = IndicadoresPresencaCompradorDados.Dados.OfType<INotaFiscalEletronica>().Cast<CodigoDescricao>().ProjectedAsCollectionDto();
            IndicadoresPresencaComprador = new Lista<CodigoDescricaoDto>();
            IndicadoresPresencaComprador.Adicionar(indicadoresPresenca);
            IndicadoresPresencaComprador.Posicionar(x => x.Codigo == Movimentacao.IndicadorPresencaComprador.Codigo);

            IndicadoresOperacao = new Lista<CodigoDescricaoDto>();
            IndicadoresOperacao.Adicionar(IndicadoresOperacaoConsumidorFinal.IndicadoresOperacaoConsumidorFinal.Dados.ProjectedAsCollectionDto());
            IndicadoresOperacao.Posicionar(x => x.Codigo == Movimentacao.IndicadorOperacao.Codigo);
            // Keeps Movimentacao.IndicadorOperacao in step with every later change of selection in
            // this list.
            IndicadoresOperacao.WhenAlterouItemSelecionado.Subscribe(x => { Movimentacao.IndicadorOperacao = x; });

            // For a movement that is not transient, the operation indicator is recomputed from the
            // customer, replacing the code just selected from Movimentacao.
            if (Movimentacao.IsTransient().IsNot())
            {
                AtualizarIndicadorOperacao();
            }
        }

        /// <summary>
        /// Fills an empty technician or vendor slot with the logged-in user's person when that
        /// person has the matching role; the user is fetched separately for each slot.
        /// </summary>
        public void Load()
        {
            if (Tecnico.Is<PessoaDtoNull>())
            {
                var usuario = _service.Canal((IUsuarioModuleService service) => service.ObterUsuarioLogado());

                if (usuario.Pessoa.IsNot<PessoaDtoNull>() && usuario.Pessoa.Fisica.Tecnico.IsNot<TecnicoDtoNull>())
                {
                    Tecnico = usuario.Pessoa;
                }
            }

            if (Vendedor.Is<PessoaDtoNull>())
            {
                var usuario = _service.Canal((IUsuarioModuleService service) => service.ObterUsuarioLogado());

                if (usuario.Pessoa.IsNot<PessoaDtoNull>() && usuario.Pessoa.Fisica.Vendedor.IsNot<VendedorDtoNull>())
                {
                    Vendedor = usuario.Pessoa;
                }
            }
        }

        /// <summary>
        /// Disposes what ProjectedAsViewModel created. PersonalizadoViewModel is used without a
        /// null check, so Preencher must have run first.
        /// </summary>
        public void UnLoad()
        {
            PersonalizadoViewModel.Dispose();
            IndicadoresOperacao?.Dispose();
            IndicadoresPresencaComprador?.Dispose();
        }

        /// <summary>
        /// Leaving this panel is never blocked.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand F7Command { get; set; }

        public ICommand FecharCommand { get; set; }

        public ICommand PesquisarObjetoCommand { get; set; }

        public ICommand RemoverTecnicoCommand { get; set; }

        public ICommand RemoverVendedorCommand { get; set; }

        public ICommand RemoverObjetoCommand { get; set; }

        public ICommand RemoverTabelaPrecoCommand { get; set; }

        #endregion Properties
    }
}
