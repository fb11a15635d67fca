/*
 * Registers a delivery order: it gathers the customer, address, items, priority, freight and
 * payment choice, keeps a freight-inclusive total current, and GravarRota turns it all into an
 * EntregaDeliveryDto, sends it to the delivery service and can print copies. The constructor loads
 * active freights from the service, fills the priority and payment lists, and then either starts
 * with an empty address or copies fields from the delivery it was given. Changing Total sets
 * AdicionarFrete from the system configuration. TotalComFrete is recomputed by AtualizarTotal,
 * which runs when the freight selection changes and whenever RetornarTotalComFrete is read. The
 * focus flags are flipped in a fixed order (customer, phone, CEP, freight) after a customer is
 * chosen or when an AlterarFocoEvent arrives.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using HelperString = MelriRa.Infrastructure.Crosscutting.Helper.HelperString;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class CadastroRotaViewModel : NavigationBase
    {
        private readonly IWService _service;
        private readonly ISessao _sessao;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// When entregaDelivery is null the form starts empty for a new order; otherwise its
        /// customer, address, items, totals and payment choice are loaded.
        /// </summary>
        public CadastroRotaViewModel(IWService service, ISessao sessao, IImpressoraNaoFiscalService impressoraNaoFiscalService, 
            IEventPublisher eventPublisher, EntregaDeliveryDto entregaDelivery = null) : base("")
        {
            _service = service;
            _sessao = sessao;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;

            DataEmissao = DateTime.Now;
            Prioridades = new Lista<CodigoDescricao>();
            Itens = new Lista<ItemEntregaDeliveryDto>();

            Prioridades.Adicionar(new CodigoDescricao(1, "Baixa"));
            Prioridades.Adicionar(new CodigoDescricao(2, "Normal"));
            Prioridades.Adicionar(new CodigoDescricao(3, "Alta"));
            // Makes "Normal" (code 2) the default priority.
            Prioridades.Posicionar(x=>x.Codigo == 2);

            // Blocks on .Result until the service answers, and asks for up to short.MaxValue
            // (32767) active freights in one page with an empty filter.
            var pagina = service.Canal<IFreteModuleService, Task<PaginaEntityDto>>(a => a.PesquisarAtivosAsync(string.Empty, 1, short.MaxValue)).Result;
            Fretes = new Lista<FreteDto>();    
            Fretes.Adicionar(pagina.Lista.Cast<FreteDto>());
            Fretes.PosicionarNoPrimeiro();
            // Any freight selection change recomputes TotalComFrete; Dispose removes this handler.
            Fretes.AlterouItemSelecionadoEvent += FretesOnAlterouItemSelecionadoEvent;

            eventPublisher.GetEvent<AlterarFocoEvent>(AlterarFoco);

            OpcoesPagamento = new Lista<IViewModelDtoBase>();
            // Reading RetornarTotalComFrete runs AtualizarTotal once and hands Dinheiro a delegate
            // that returns TotalComFrete at each call, so the cash option always sees the current
            // total.
            OpcoesPagamento.Adicionar(new Dinheiro(RetornarTotalComFrete), new Cartao(), new Pix(), new Outros());
            OpcoesPagamento.PosicionarNoPrimeiro();

            if (entregaDelivery == null)
            {
                Endereco = new DadosEnderecoViewModel(new EnderecoDto());
                // An empty address gets the logged company's municipality and CEP as defaults.
                PreencherCepEMunicipioComDadosEmitente();
                return;
            }

            Versao = entregaDelivery.VersaoCliente;
            IdCliente = entregaDelivery.IdCliente;
            Cliente = entregaDelivery.Nome;
            Endereco = new DadosEnderecoViewModel(entregaDelivery.Endereco);
            PreencherCepEMunicipioComDadosEmitente();
            Telefone = entregaDelivery.Telefone;
            Itens.Adicionar(entregaDelivery.ItensDelivery);
            // Assigning Total runs OnAlterouTotal, which decides AdicionarFrete for the loaded
            // amount.
            Total = entregaDelivery.Total + entregaDelivery.TotalAdicionais;
            Numero = entregaDelivery.Numero;
            DataHoraEntregaRetirada = entregaDelivery.DataHoraEntregaRetirada;

            // Only a description of exactly "Cartão" moves to the last payment option; every other
            // value selects the first one (Dinheiro).
            if (entregaDelivery.DescricaoTipoPagamentoDelivery.Equals("Cartão"))
            {
                OpcoesPagamento.PosicionarNoUltimo();
            }
            else
            {
                OpcoesPagamento.PosicionarNoPrimeiro();
            }

            OpcoesPagamento.ItemSelecionado.ProjectedAsViewModel();

            // Called again because Total and AdicionarFrete have now been set from the loaded
            // delivery.
            AtualizarTotal();
        }

        /// <summary>
        /// Fills only the missing parts: a null-object municipality is replaced and an empty CEP is
        /// filled, while values already present are kept.
        /// </summary>
        private void PreencherCepEMunicipioComDadosEmitente()
        {
            if (Endereco.Municipio.Is<MunicipioDtoNull>())
            {
                Endereco.Municipio = MunicipioProjection.ProjectedAsDto(DadosSistema.EmpresaLogada.Municipio);
            }

            if (Endereco.Cep.IsNullOrEmpty())
            {
                Endereco.Cep = DadosSistema.EmpresaLogada.Cep;
            }
        }

        public Lista<IViewModelDtoBase> OpcoesPagamento
        {
            get => GetProperty(()=> OpcoesPagamento);
            set => SetProperty(()=> OpcoesPagamento, value);
        }

        /// <summary>
        /// Each read first refreshes TotalComFrete, then returns a delegate that reads the property
        /// at call time rather than a fixed value.
        /// </summary>
        public Func<decimal> RetornarTotalComFrete
        {
            get
            {
                AtualizarTotal();
                return () => TotalComFrete;
            }
        }

        public bool AdicionarFrete
        {
            get => GetProperty(()=> AdicionarFrete);
            set => SetProperty(()=> AdicionarFrete, value);
        }

        /// <summary>
        /// Example: Total 50, selected freight 8 and AdicionarFrete true give 58; with no freight
        /// selected the ?? gives 0, so the result is 50; with AdicionarFrete false the result is
        /// always Total.
        /// </summary>
        public void AtualizarTotal()
        {
            if (AdicionarFrete)
            {
                TotalComFrete = Total + (Fretes?.ItemSelecionado?.Valor??0m);

                return;
            }

            TotalComFrete = Total;
        }

        public decimal TotalComFrete
        {
            get => GetProperty(()=> TotalComFrete);
            set => SetProperty(()=> TotalComFrete, value);
        }

        public Lista<FreteDto> Fretes
        {
            get => GetProperty(()=> Fretes);
            set => SetProperty(()=> Fretes, value);
        }

        private void FretesOnAlterouItemSelecionadoEvent(object sender, FreteDto freteDto)
        {
            AtualizarTotal();
        }

        public void GravarRota()
        {
            try
            {
                // TotalFrete is 0 unless AdicionarFrete is set, and Total is stored without
                // freight; if the selected payment is not an IBasePagamento or has no description,
                // "Não informado" is stored.
                var entregaDelivery = new EntregaDeliveryDto
                {
                    Nome = Cliente,
                    Telefone = Telefone,
                    Prioridade = new CodigoDescricaoDto{ Codigo = Prioridades.ItemSelecionado.Codigo, Descricao = Prioridades.ItemSelecionado.Descricao},
                    Observacao = Observacao,
                    DataHoraEmissao = DataEmissao,
                    Numero = Numero,
                    SituacaoEntrega = new AguardandoEntregaDto(),
                    ItensDelivery = Itens.Itens.AsEnumerable(),
                    TotalFrete = AdicionarFrete? Fretes?.ItemSelecionado?.Valor??0m : 0m,
                    Total = Total,
                    DescricaoTipoPagamentoDelivery = OpcoesPagamento.ItemSelecionado.To<IBasePagamento>()?.Descricao?? "Não informado",
                    DataHoraEntregaRetirada = DataHoraEntregaRetirada,
                };

                // Only the cash option carries an amount for working out change.
                if (entregaDelivery.DescricaoTipoPagamentoDelivery.Equals("Dinheiro"))
                {
                    entregaDelivery.ValorParaCalculoTroco = OpcoesPagamento.ItemSelecionado.To<Dinheiro>()?.ValorParaCalculoTroco?? 0m;
                }

                var endereco = new EnderecoDto();
                // The address view model writes its fields into a new dto, so the sent delivery
                // does not share the view model's own address object.
                Endereco.AtualizarDto(ref endereco);

                entregaDelivery.Endereco = endereco;

                _service.Canal<IDeliveryModuleService>(service=>service.AdicionarEntregaAsync(entregaDelivery));

                // Printing happens only when the user answers Yes; any other answer ends here.
                var retorno = DialogoFactory.MostrarDialogoSimNao("Entrega cadastrada com sucesso. Deseja imprimir?");

                if (retorno != MessageBoxResult.Yes)
                {
                    return;
                }

                // The printer gets the same freight value that was stored in TotalFrete.
                var impressao = new ImpressaoPedidoService(_service, entregaDelivery, AdicionarFrete ? Fretes?.ItemSelecionado?.Valor ?? 0m : 0m, _sessao, _impressoraNaoFiscalService);

                // The number of copies comes from configuration; a value of 0 prints nothing.
                for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasDelivery.Valor; i++)
                {
                    impressao.ImprimirPedido();
                }
            }
            catch (Exception e)
            {
                // Any exception while building, sending or printing is caught here and shown to
                // the user.
                HelperException.ShowLastException(e);
            }
        }

        public string IdCliente { get; set; }

        public TimeSpan Versao { get; set; }

        [Required(ErrorMessage = "O campo 'Cliente' é obrigatório")]
        public string Cliente
        {
            get => GetProperty(()=> Cliente);
            // Valido depends on Cliente, so each change also notifies bindings of Valido.
            set => SetProperty(()=> Cliente, value, ()=> RaisePropertyChanged(()=>Valido));
        }

        public string Telefone
        {
            get => GetProperty(()=> Telefone);
            set => SetProperty(()=> Telefone, value);
        }

        public string Observacao
        {
            get => GetProperty(()=> Observacao);
            set => SetProperty(()=> Observacao, value);
        }

        public decimal Total
        {
            get => GetProperty(()=> Total);
            // Every change of Total re-evaluates whether freight is charged.
            set => SetProperty(()=> Total, value, OnAlterouTotal);
        }

        private void OnAlterouTotal()
        {
            // Freight is charged when free delivery is off, or when Total is below the
            // free-delivery minimum. Example: free delivery on with a minimum of 100 gives true
            // for 80 and false for 120.
            AdicionarFrete = !DadosSistema.ConfiguracaoDto.Saida.DeliveryEntregaGratis.Valor || Total < DadosSistema.ConfiguracaoDto.Saida.ValorMinimoDeliveryEntregaGratis.Valor;
        }

        public Lista<ItemEntregaDeliveryDto> Itens { get; set; }

        public Lista<CodigoDescricao> Prioridades { get; set; }

        public DateTime DataEmissao
        {
            get => GetProperty(()=> DataEmissao);
            set => SetProperty(()=> DataEmissao, value);
        }

        /// <summary>
        /// Zero and negative numbers fail validation, matching the Numero &gt; 0 check in Valido.
        /// </summary>
        [Range(1, long.MaxValue, ErrorMessage = "O campo 'Número' deve ser maior que zero")]
        public long Numero
        {
            get => GetProperty(()=> Numero);
            set => SetProperty(()=> Numero, value, ()=> RaisePropertyChanged(()=>Valido));
        }

        public DateTime DataHoraEntregaRetirada
        {
            get => GetProperty(()=> DataHoraEntregaRetirada);
            set => SetProperty(()=> DataHoraEntregaRetirada, value);
        }

        public DadosEnderecoViewModel Endereco
        {
            get => GetProperty(()=> Endereco);
            set => SetProperty(()=> Endereco, value);
        }

        /// <summary>
        /// Recomputed on each read; it also needs a set emission date and a valid address.
        /// </summary>
        public bool Valido => Numero > 0 && !string.IsNullOrEmpty(Cliente) && DataEmissao > DateTime.MinValue && Endereco.Valido;

        /// <summary>
        /// ControleDeFoco flips these flags rather than setting them to true, so every request
        /// changes the value even when the flag was already true.
        /// </summary>
        public bool FocoNoTelefone
        {
            get => GetProperty(()=> FocoNoTelefone);
            set => SetProperty(()=> FocoNoTelefone, value);
        }

        public bool FocoNoFrete
        {
            get => GetProperty(()=> FocoNoFrete);
            set => SetProperty(()=> FocoNoFrete, value);
        }

        public bool FocoNoCep
        {
            get => GetProperty(()=> FocoNoCep);
            set => SetProperty(()=> FocoNoCep, value);
        }

        public bool FocoNoCliente
        {
            get => GetProperty(()=> FocoNoCliente);
            set => SetProperty(()=> FocoNoCliente, value);
        }

        /// <summary>
        /// A new parameter is built on each read; it opens "PessoaListaView" and passes the chosen
        /// person to SelecionouCliente.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> BuscarClienteCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouCliente, true);
            }
        }

        /// <summary>
        /// A customer with an overdue amount is accepted only if the alert (when enabled) is
        /// confirmed with OK and the user has the permission to sell to defaulters. A null
        /// permission result rejects the customer and leaves every field unchanged.
        /// </summary>
        private void SelecionouCliente(PessoaDto pessoa)
        {
            if(pessoa.Cliente.ValorEmAtraso > 0)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor && DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(pessoa.Cliente.AvisoValorEmAtraso) != MessageBoxResult.OK)
                {
                    return;
                }

                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                {
                    return;
                }
            }
            
            IdCliente = pessoa.Id;
            Cliente = pessoa.Nome;
            // Phone order: first mobile number, then WhatsApp unless it is the null-object, then
            // the main phone.
            Telefone = pessoa.Celulares.Any() ? pessoa.Celulares.FirstOrDefault()?.Numero : pessoa.TelefoneWhatsApp.Is<TelefoneDtoNull>() ? pessoa.TelefonePrincipal.Numero : pessoa.TelefoneWhatsApp.Numero;
            Versao = pessoa.Versao;
            // Replaces the whole address with the customer's main address, without the company CEP
            // and municipality defaults.
            Endereco = new DadosEnderecoViewModel(pessoa.EnderecoPrincipal);

            ControleDeFoco();
        }

        public ICommand PesquisarClienteCommand => new DelegateCommand<ICommand>(PesquisarCliente);

        /// <summary>
        /// The search starts from the text already typed in Cliente; the result is handled by
        /// SelecionouCliente, and navigation goes through the command the view passes in.
        /// </summary>
        private async void PesquisarCliente(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(Cliente, TipoPessoaCadastro.Nenhum,
                SelecionouCliente, 
                parametro => navegarCommand.Execute(parametro));
        }

        /// <summary>
        /// Moves focus to the first missing item, in this order: customer name, phone, valid
        /// address, then freight.
        /// </summary>
        private void ControleDeFoco()
        {
            if (string.IsNullOrEmpty(Cliente))
            {
                FocoNoCliente = !FocoNoCliente;
                return;
            }

            if (string.IsNullOrEmpty(Telefone))
            {
                FocoNoTelefone = !FocoNoTelefone;
                return;
            }

            if (!Endereco.Valido)
            {
                FocoNoCep = !FocoNoCep;
                return;
            }

            FocoNoFrete = !FocoNoFrete;
        }

        private void AlterarFoco(AlterarFocoEvent obj)
        {
            ControleDeFoco();
        }

        public ISelecaoCommandParameter FreteCommandParameter
        {
            get
            {
                // A freight with the same Id is removed before the chosen one is added, so
                // choosing it again replaces the entry instead of duplicating it.
                return new SelecaoCommandParameter<FreteDto>("FreteListaView", dto =>
                {
                    if (Fretes.Existe(x=>x.Id == dto.Id))
                    {
                        Fretes.Remover(Fretes.Itens.FirstOrDefault(x=>x.Id == dto.Id));
                    }

                    Fretes.Adicionar(dto);
                }, true);
            }
        }

        public override void Dispose()
        {
            Fretes.AlterouItemSelecionadoEvent -= FretesOnAlterouItemSelecionadoEvent;

            base.Dispose();
        }
    }
}
