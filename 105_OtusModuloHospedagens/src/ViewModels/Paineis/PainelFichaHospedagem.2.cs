/*
 * Drives the guest-entry side of a lodging record panel: it searches people by the typed guest
 * name, fills the entry fields from the chosen person, and appends guests to ClientesViewModel.
 * PesquisarPessoa calls the person service and passes the hits to ProcessarRetornoPesquisa, which
 * either fills the form at once through CallbackPessoa or opens a selection list that later calls
 * CallbackPessoa. AdicionarHospede rejects duplicates, writes the combo choices back to the
 * selected person when UtilizaFNRH is on, adds the guest row and resets the form.
 * SetarInformacoesReserva preloads dates, the default service and the reserved room from a
 * reservation.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
    using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.Enums.PessoaFisica;
    using Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica;
    using Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias;
    using Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos;
    using Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Region;
    using Infraestrutura.ViewModels;
    using Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas;
    using Infraestrutura.Models;
    using Motivos;
    using MeiosTransporte;
    using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Modelo.Documentos;
    using Paises;
    using Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.Arquivos;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Comandas;
    using Configurator.ModulosFuncionais.GerenciadorConfiguracoesPerfil.Formas_Pagamento;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Projection;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
    using System;
    using System.Linq.Expressions;
    using System.Threading.Tasks;

    public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel
    {

        /// <summary>
        /// Combo model for race; its current item is read by Dto() in AdicionarHospede and
        /// AtualizarDadosCliente, and CallbackPessoa positions it from the person.
        /// </summary>
        public RacasViewComboBoxModel Racas { get => GetProperty(() => Racas); set => SetProperty(() => Racas, value); }
        /// <summary>
        /// Display text for the nationality, kept in step by the Nacionalidade setter; empty while
        /// no country is set.
        /// </summary>
        public string NacionalidadeDescricao { get => GetProperty(() => NacionalidadeDescricao); set => SetProperty(() => NacionalidadeDescricao, value); }

        public PaisDto Nacionalidade
        {
            get => GetProperty(() => Nacionalidade);
            // TemNacionalidade is recomputed on every assignment, even an unchanged one. It is
            // true when no document is typed, when a real country is set, or when UtilizaFNRH is
            // off. Example: with a document typed, FNRH on and a PaisDtoNull value, it is false
            // and PodeAdicionarHospede blocks the add.
            protected set
            {
                SetProperty(() => Nacionalidade, value, () =>
                {
                    NacionalidadeDescricao = Nacionalidade.Is<PaisDtoNull>() ? string.Empty : $"{Nacionalidade.Nome}";
                });
                TemNacionalidade = DocumentoHospede.IsNullOrEmpty() || Nacionalidade.IsNot<PaisDtoNull>() || !UtilizaFNRH;
            }
        }

        public MotivosViagemViewComboBoxModel MotivosViagem { get => GetProperty(() => MotivosViagem); set => SetProperty(() => MotivosViagem, value); }

        public MeiosTransporteViewComboBoxModel MeiosTransporte { get => GetProperty(() => MeiosTransporte); set => SetProperty(() => MeiosTransporte, value); }

        /// <summary>
        /// Files shown in the panel, held as a bindable property.
        /// </summary>
        public Lista<ArquivoViewModel> Arquivos
        { get => GetProperty(() => Arquivos); set => SetProperty(() => Arquivos, value); }

        /// <summary>
        /// Raised again so that any binding on TemDeficiencia is refreshed when another deficiency
        /// is chosen.
        /// </summary>
        private void DeficienciaOnAlterouItemSelecionadoEvent(object sender, Deficiencia deficiencia)
        {
            RaisePropertyChanged(() => TemDeficiencia);
        }

        /// <summary>
        /// Because this is async void, errors are caught here and shown in a dialog. They are not
        /// passed on to the caller.
        /// </summary>
        private async void PesquisarPessoa()
        {
            try
            {
                // Only active client-type people matching the typed name are requested, and only
                // the first page of at most 100 results.
                var objetoPesquisaHospedes = new PesquisaDto
                {
                    Informacao = new PesquisaPessoaDto
                    {
                        Informacao = NomeHospede.ToStringEmptyWhenNull(),
                        TipoPessoaCadastro = TipoPessoaCadastro.Cliente
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                var resultado = await _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisaHospedes));

                ProcessarRetornoPesquisa(resultado.Lista.OfType<PessoaDto>());
            }
            catch (System.Exception e)
            {
                MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Exactly one match fills the form directly. Zero or several matches open the person list
        /// view, seeded with the typed name.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<PessoaDto> resultado)
        {
            var pessoasEncontradas = resultado.ToListEmptyWhenNull();

            if (pessoasEncontradas.Count == 1)
            {
                CallbackPessoa(pessoasEncontradas.FirstOrDefault());
                return;
            }

            // The list's validator accepts only people whose Cliente is a real value and who are
            // not the system-reserved consumer. Any other pick shows the given message.
            PessoaCommandParameter = new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallbackPessoa, new ValidateParameterPessoa<PessoaDto>(x => x.Cliente.IsNot<ClienteDtoNull>() && !x.ConsumidorReservadoSistema, "Selecione uma pessoa do tipo 'Cliente'!", TipoPessoaCadastro.Cliente))
            {
                Parametros = { { "TipoPessoaCadastro", TipoPessoaCadastro.Cliente }, { "InformacaoPesquisa", NomeHospede } }
            };

            _navegar("PessoaListaView", navigationResult => { }, PessoaCommandParameter.Parametros);
        }

        /// <summary>
        /// Fills every guest entry field from the chosen person and keeps that person in Cliente,
        /// which AdicionarHospede uses later for phones and the record update.
        /// </summary>
        private void CallbackPessoa(PessoaDto pessoa)
        {
            Cliente = pessoa;

            NomeHospede = pessoa.ToText;
            // Foreign people are identified by their foreigner id, and everyone else by the
            // formatted CPF/CNPJ. If Estrangeiro is null, the null-conditional makes the document
            // null.
            DocumentoHospede = pessoa.TipoCadastroToText.Equals("Estrangeira") ? pessoa.Estrangeiro?.IdEstrangeiro.ToStringEmptyWhenNull() : pessoa.CpfCnpjFormatado;

            // "Jurídica" gets the alphanumeric CNPJ mask, "Física" the CPF mask, and any other
            // type no mask.
            Mascara = pessoa.TipoCadastroToText.Equals("Jurídica") ? "AA.AAA.AAA/AAAA-AA" :
                pessoa.TipoCadastroToText.Equals("Física") ? "000.000.000-00" :
                string.Empty;

            TipoPessoa = pessoa.TipoCadastroToText;
            Generos.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.Genero.Codigo));
            Racas.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.Raca.Codigo));
            Deficiencias.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.Deficiencia.Codigo));
            OpcoesDeficiencias.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.OpcaoDeficiencia.Codigo));
            // A person with no nationality defaults to a Brasil country DTO. For a foreign person
            // this is then replaced by the country of the main address.
            Nacionalidade = pessoa.Fisica.Nacionalidade.Is<PaisDtoNull>() ? new Pais(1058, "Brasil", "BR").ProjectedAsDto() : pessoa.Fisica.Nacionalidade;
            
            if (pessoa.TipoCadastroToText.Equals("Estrangeira"))
            {
                Nacionalidade = pessoa.EnderecoPrincipal.Pais;
            }

            Estrangeiro = pessoa.TipoCadastroToText.Equals("Estrangeira");
        }

        /// <summary>
        /// Built by ProcessarRetornoPesquisa; holds the selection callback, the validator and the
        /// navigation parameters.
        /// </summary>
        public SelecaoValidacaoCommandParameter<PessoaDto> PessoaCommandParameter { get; set; }

        /// <summary>
        /// PrevisaoCheckIn left at DateTime.MinValue means no reservation was loaded, so the
        /// forecast section stays hidden.
        /// </summary>
        public bool ExibirPrevisaoChekInCheckOut => PrevisaoCheckIn != DateTime.MinValue;

        /// <summary>
        /// The reservation's forecast check-in and check-out fill both the forecast fields and the
        /// lodging date range.
        /// </summary>
        public void SetarInformacoesReserva(HospedagemDto hospedagem)
        {
            PrevisaoCheckIn = hospedagem.PrevisaoCheckIn;
            PrevisaoCheckOut = hospedagem.PrevisaoCheckOut;
            DataInicialHospedagem = hospedagem.PrevisaoCheckIn;
            DataFinalHospedagem = hospedagem.PrevisaoCheckOut;

            // When a default lodging service is configured, it is fetched synchronously. The first
            // result becomes Servico and its text seeds the search box.
            if (!DadosSistema.ConfiguracaoDto.Geral.ServicoPadraoHospedagem.Referencia.IsEmpty())
            {
                var servico = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(DadosSistema.ConfiguracaoDto.Geral.ServicoPadraoHospedagem.Referencia));

                Servico = servico.FirstOrDefault();
                FocoPessoa = true;
                InformacaoPesquisa = Servico.ToText ?? string.Empty;
            }

            // The room list is rebuilt with only the reservation's room, so no other room can be
            // chosen.
            QuartosLivres = new ObservableCollection<QuartoDisponivel>();

            // The room's grouping is found in the left-hand room list panel, and its description
            // is used for the label, e.g. "12 Suite".
            var quartoCarregado = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AgrupamentosQuartos.Itens.FirstOrDefault(x => x.QuartosVinculados.Contains(hospedagem.Quarto));

            QuartosLivres.Add(new QuartoDisponivel($"{hospedagem.Quarto.ToInt()} {quartoCarregado.Descricao}", hospedagem.Quarto, true));
            ExibirSelecionarQuartoPreco = true;

            SituacaoHospedagem.Posicionar(x => x.Codigo.Equals(3));
        }

        /// <summary>
        /// Name and document are both required. Nationality is required only when FNRH is used.
        /// </summary>
        private bool PodeAdicionarHospede() =>
            !NomeHospede.IsEmpty() &&
            !DocumentoHospede.IsEmpty() &&
            (TemNacionalidade || !UtilizaFNRH);

        private void AdicionarHospede()
        {

            // Documents must be unique among the added guests. An empty document skips this check.
            if (ClientesViewModel.Itens.Select(x => x.ClienteComanda.PessoaDocumento).Contains(DocumentoHospede) && !DocumentoHospede.IsNullOrEmpty())
            {
                DialogoFactory.MostrarDialogoConfirma("Documento já cadastrado!");
                return;
            }

            // Comanda 0 means none and may repeat. Any other number must be unique.
            if (ClientesViewModel.Itens.Select(x => x.ClienteComanda.Comanda).Contains(ComandaHospede) && ComandaHospede != 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Comanda já cadastrada!");
                return;
            }


            var telefones = new List<string>();

            // Phones are gathered in this order: cellphones (spaces removed), main phone,
            // WhatsApp. Empty or missing values are skipped. With no Cliente, the list stays
            // empty.
            if (Cliente?.CelularesToText is { } celulares && !celulares.IsNullOrEmpty()) telefones.Add(Cliente?.CelularesToText.LimparEspacos());
            if (Cliente?.TelefonePrincipal?.Numero is { } telefonePrincipal && !telefonePrincipal.IsNullOrEmpty()) telefones.Add(Cliente?.TelefonePrincipal?.Numero);
            if (Cliente?.TelefoneWhatsApp?.Numero is { } telefoneWhatsApp && !telefoneWhatsApp.IsNullOrEmpty()) telefones.Add(Cliente?.TelefoneWhatsApp?.Numero);

            // The name is stored upper-cased. PessoaReferencia is empty for a guest typed by hand.
            // The Estrangeiro flag overrides the person type.
            var clienteComanda = new ClienteComandaDto
            {
                PessoaNome = NomeHospede.ToUpper(),
                PessoaDocumento = DocumentoHospede,
                PessoaReferencia = Cliente?.Id ?? string.Empty,
                Adulto = HospedeAdulto,
                Telefone = telefones,
                Comanda = ComandaHospede,
                TipoPessoa = Estrangeiro ? "Estrangeira" : TipoPessoa.ToStringEmptyWhenNull(),
                Genero = Generos.Dto(),
                Raca = Racas.Dto(),
                Deficiencia = Deficiencias.Dto(),
                OpcaoDeficiencia = OpcoesDeficiencias.Dto(),
                Nacionalidade = Nacionalidade
            };

            AtualizarDadosCliente(Cliente);

            ClientesViewModel.Adicionar(ObterHospedesViewModel(clienteComanda));

            // Resets the form for the next guest. DocumentoHospede is cleared before Nacionalidade
            // is reassigned, so the setter's check sees an empty document and TemNacionalidade
            // becomes true.
            NomeHospede = string.Empty;
            DocumentoHospede = string.Empty;
            ComandaHospede = 0;
            HospedeAdulto = true;
            FocoPessoa = true;
            TipoPessoa = string.Empty;
            Estrangeiro = false;

            Generos.PosicionarNoPrimeiro();
            Deficiencias.PosicionarNoPrimeiro();
            OpcoesDeficiencias.PosicionarNoPrimeiro();
            Racas.PosicionarNoPrimeiro();
            Nacionalidade = new Pais(1058, "Brasil", "BR").ProjectedAsDto();
        }


        /// <summary>
        /// Writes the chosen demographics back to the selected person's record. Nothing happens for
        /// a missing person, a null-object person, a person without physical-person data, or when
        /// FNRH is off.
        /// </summary>
        private void AtualizarDadosCliente(PessoaDto cliente)
        {
            if (cliente.IsNull())
            {
                return;
            }

            if (cliente.Is<PessoaDtoNull>())
            {
                return;
            }

            if (cliente.Fisica.Is<FisicaDtoNull>())
            {
                return;
            }

            if (!UtilizaFNRH)
            {
                return;
            }

            // These assignments change the same PessoaDto held in Cliente, so the panel sees the
            // new values too.
            cliente.Fisica.Genero = Generos.Dto();
            cliente.Fisica.Raca = Racas.Dto();
            cliente.Fisica.Deficiencia = Deficiencias.Dto();
            cliente.Fisica.OpcaoDeficiencia = OpcoesDeficiencias.Dto();
            cliente.Fisica.Nacionalidade = Nacionalidade;

            // The update is started and the method returns without waiting for its result or
            // checking it.
            DadosSistema.GetService().Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AtualizarAsync(cliente));

        }

        /// <summary>
        /// Each guest row gets its own edit command, guarded by PodeEditar, plus the RemoverHospede
        /// callback.
        /// </summary>
        private HospedesViewModel ObterHospedesViewModel(ClienteComandaDto clienteComanda)
        {
            var editarCommand = new DelegateCommand<object>(EditarHospede, PodeEditar);
            return new HospedesViewModel(clienteComanda, RemoverHospede, editarCommand);
        }

        /// <summary>
        /// Editing a guest row is enabled only while both the name and document entry fields are
        /// empty.
        /// </summary>
        public bool PodeEditar(object obj)
        {
            return DocumentoHospede.IsNullOrEmpty() == true && NomeHospede.IsNullOrEmpty();
        }

    }
}
