/*
 * Manages a person's prepaid service credits: the user finds a service, enters a credit quantity
 * in hours ("000:00") or units, and adds it to the list. The list can be printed on A4 or 80mm
 * paper, or billed into a DAV-OS movement. A search runs through PesquisarProduto and
 * ProcessarRetornoPesquisa, either directly or through the list view callback, and ends in
 * SelecionouProdutoServico, which fills the entry fields Servico, Preco and InformacaoPesquisa.
 * Adicionar merges those fields into CreditosServicos and then saves the person. GerarDavOs
 * creates one movement item per billable credit, links the movement to an animal or an object, and
 * then AtualizarCreditos subtracts the billed quantities and saves them.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ModelView;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Project;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Reports;
using Prism.Regions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Otus.Modulo.Pessoas.Views.PessoaFichaView.Views.CreditosServicos;
using Otus.Infraestrutura.Views.SharedViews;
using Otus.Infraestrutura.Controles.Utilidades;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Project;
using MelriRa.Infrastructure.Crosscutting.Report;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.CreditosServicos
{
    /// <summary>
    /// Holds the credit DTOs given to the base class. ProjectedAsViewModel turns them into item
    /// view models, and AtualizarDto writes the item DTOs back into a PessoaDto.
    /// </summary>
    public class CreditoServicoViewModel : ViewModelDtoBase<IEnumerable<CreditoServicoDto>>
    {
        #region "Variáveis"

        /// <summary>
        /// Owning person. Its Dto.Id is used for every server lookup, and its Dto.Versao is
        /// overwritten with the version returned by each save.
        /// </summary>
        private readonly PessoaViewModel _pessoa;
        public readonly NavigationBase _navigation;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        #endregion

        #region "Construtor"

        /// <summary>
        /// Construtor
        /// </summary>
        public CreditoServicoViewModel(IEnumerable<CreditoServicoDto> dto, PessoaViewModel pessoa, NavigationBase navigation, IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(dto)
        {
            _pessoa = pessoa;
            _navigation = navigation;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // PodeAdicionar, PodeGerarDavOs and PodeImprimir act as the can-execute checks of
            // their commands.
            RemoverProdutoServicoCommand = new DelegateCommand(RemoverServicoReferenciado);
            AdicionarServicoCommand = new AsyncCommand(Adicionar, PodeAdicionar);
            FaturarDocumentoAuxiliarCommand = new AsyncCommand(GerarDavOs, PodeGerarDavOs);
            PesquisarProdutoServicoCommand = new DelegateCommand(PesquisarProduto);
            MudarFocoQuantidadeCommand = new DelegateCommand(MudarFocoPreco);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
        }

        #endregion

        #region "Comandos"

        private void Imprimir()
        {
            try
            {
                // Key 0 and key 1 select the branches of the switch below; any other key prints
                // nothing.
                var listOption = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(0, "Folha A4"),
                    new KeyValuePair<int, string>(1, "Não fiscal 80mm")
                };
                var aux = DialogoFactory.MostrarDialogoComboBox("Formato de impressão", "Imprimir", listOption, "Value", true);
                var listCreditosServicos = new List<CreditoServicoDto>();
                // Only entries with a non-empty credit other than "000:00" or "0" are printed.
                // They are copied into new DTOs that carry just the four fields the reports use.
                foreach (var item in CreditosServicos.Itens.Where(x => !x.CreditoServicoDto.QuantidadeCredito.IsEmpty() && x.CreditoServicoDto.QuantidadeCredito != "000:00" && x.CreditoServicoDto.QuantidadeCredito != "0"))
                {
                    var temp = new CreditoServicoDto
                    {
                        Servico = item.CreditoServicoDto.Servico,
                        QuantidadeCredito = item.CreditoServicoDto.QuantidadeCredito,
                        ServicoReferencia = item.CreditoServicoDto.ServicoReferencia,
                        Preco = item.CreditoServicoDto.Preco,
                    };
                    listCreditosServicos.Add(temp);
                }
                // Key 0 shows a preview of the A4 report. Key 1 sends the 40-column receipt to the
                // non-fiscal printer service.
                switch (aux.Key)
                {
                    case 0:
                        var print = new ComprovanteCreditoServico(listCreditosServicos, _pessoa.Nome);
                        print.Processar().ShowPreviewDialog();
                        break;
                    case 1:
                        var printNaoFiscal = new ComprovanteCreditoServico40Colunas(listCreditosServicos, _pessoa.Nome);
                        _impressoraNaoFiscalService.Imprimir(printNaoFiscal);
                        break;
                }


            }
            catch (Exception ex)
            {
                // Any failure in option building or printing is shown to the user instead of
                // propagating.
                HelperException.ShowLastException(ex);
            }
        }
        private bool PodeImprimir()
        {
            // Enabled as soon as the list holds any item, whatever its credit.
            return CreditosServicos.Itens.Any();
        }

        private async Task GerarDavOs()
        {
            try
            {
                // Any answer other than Yes aborts before anything is created or deducted.
                if (DialogoFactory.MostrarDialogoSimNao("Ao gerar o DAV-OS será efetuada a baixa da quantidade de crédito, esse processo é irreversível, deseja continuar?") != MessageBoxResult.Yes)
                {
                    return;
                }
                var service = DadosSistema.GetService();
                var itens = new List<ItemDto>();
                // Items are numbered from 0 in creation order, so three billable credits become
                // items 0, 1 and 2.
                var numero = 0;
                foreach (var item in CreditosServicos.Itens.Where(x => x.PodeFaturar))
                {
                    var itemDto = ObterDtoCriarItem(
                        item.CreditoServicoDto.Servico,
                        item.QuantidadeSeraVendidaHora,
                        item.QuantidadeSeraVendidaUnidade,
                        item.CreditoServicoDto.Preco
                    );
                    // Each item is created on the server one at a time. An ItemDtoNull result
                    // stops the whole operation before a movement is generated and before
                    // AtualizarCreditos runs.
                    var criarItemSaidaDto = service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(x => x.CriarItemMovimentacao(itemDto)).Result;
                    if (criarItemSaidaDto.Is<ItemDtoNull>())
                    {
                        return;
                    }
                    criarItemSaidaDto.Numero = numero++;
                    itens.Add(criarItemSaidaDto);
                }
                // Pet installations link the DAV-OS to one of the person's animals. All others
                // link it to one of the person's objects.
                if (DadosSistema.IsPet)
                {
                    var animais = await service.Canal<IAnimalModuleService, Task<IEnumerable<AnimalDto>>>(x => x.ObterAnimaisPorPessoa(_pessoa.Dto.Id));
                    if (!animais.Any())
                    {
                        // With no animal linked to the person, the user is told and nothing more
                        // happens.
                        DialogoFactory.MostrarDialogoConfirma("Não foram encontrados animais vinculados a essa pessoa!");
                        return;
                    }
                    var animalSelecionado = DialogoFactory.MostrarDialogoComboBox("Selecione um animal vinculado a pessoa para gerar o DAV-OS", "Animais", animais, "Nome");
                    if (animalSelecionado.IsNull())
                    {
                        return;
                    }
                    // The movement is created for the selected animal in the current sales
                    // department.
                    var movimentacao = await DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(x => x.GerarDavOsConsultaVacina(itens, animalSelecionado, DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia));
                    // Opens the outgoing movement list filtered by the new movement's Id. The
                    // navigation callback resets Resolucao.
                    var tela = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", x => { });
                    tela.AdicionarParametro("Identificador", movimentacao.Id);
                    _navigation.Navegar(tela.View, result => { _navigation.Resolucao?.Reset(); }, tela.Parametros);
                    // Credits are reduced only after the movement exists, so an aborted run leaves
                    // them untouched.
                    await AtualizarCreditos();
                    return;
                }
                var objetos = await service.Canal<IObjetoModuleService, Task<IEnumerable<ObjetoDto>>>(x => x.ObterObjetosPorPessoa(_pessoa.Dto.Id));
                if (!objetos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Não foram encontrados objetos vinculados a essa pessoa!");
                    return;
                }
                var objetoSelecionado = DialogoFactory.MostrarDialogoComboBox("Selecione um objeto vinculado a pessoa para gerar o DAV-OS", "Objetos", objetos, "Descricao");
                if (objetoSelecionado.IsNull())
                {
                    return;
                }
                // Same steps as the animal branch, using the selected object and
                // GerarDavOsCreditoPorServico.
                var mov = await DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(x => x.GerarDavOsCreditoPorServico(itens, objetoSelecionado, DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia));
                var telaTipo = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", x => { });
                telaTipo.AdicionarParametro("Identificador", mov.Id);
                _navigation.Navegar(telaTipo.View, result => { _navigation.Resolucao?.Reset(); }, telaTipo.Parametros);
                await AtualizarCreditos();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Deducts each billable item's pending quantity from its credit and sends all credits to
        /// the server. Hour values are handled as decimals after swapping ":" for ",". For example,
        /// "010:30" minus "002:15" gives 10.30 − 2.15 = 8.15, which is padded to six characters
        /// with the comma turned back into ":". Unit values subtract QuantidadeSeraVendidaUnidade
        /// directly.
        /// </summary>
        public async Task AtualizarCreditos()
        {
            var listTemp = new Lista<ItemCreditoServicoViewModel>();
            foreach (var credito in CreditosServicos.Itens)
            {
                if (credito.PodeFaturar)
                {
                    var quantidadeCredito = credito.MostrarQuantidadeEmHora ? (credito.CreditoServicoDto.QuantidadeCredito.Replace(":", ",").TryConvertToDecimal() - credito.QuantidadeSeraVendidaHora.Replace(":", ",").TryConvertToDecimal()).ToStringOrEmpty().PreencherComCaractereEsquerda(6).Replace(",", ":") : (credito.CreditoServicoDto.QuantidadeCredito.TryConvertToDecimal() - credito.QuantidadeSeraVendidaUnidade).ToStringOrEmpty();
                    var creditoServicoDto = new CreditoServicoDto
                    {
                        Servico = credito.CreditoServicoDto.Servico,
                        QuantidadeCredito = quantidadeCredito,
                        ServicoReferencia = credito.CreditoServicoDto.ServicoReferencia,
                        Preco = credito.CreditoServicoDto.Preco,
                    };
                    // The DTO is replaced rather than edited. Pending quantities are then reset so
                    // the item is no longer billed twice.
                    credito.CreditoServicoDto = creditoServicoDto;
                    credito.QuantidadeSeraVendidaHora = "000:00";
                    credito.QuantidadeSeraVendidaUnidade = 0;
                }
                // Items are re-added in their original order, whether they changed or not.
                listTemp.Adicionar(credito);
            }
            CreditosServicos.Limpar();
            CreditosServicos.Adicionar(listTemp.Itens);
            // Only the credit list is sent, not the whole person. The returned version is copied
            // back.
            var pessoaDto = await DadosSistema.GetService().Canal<IPessoaModuleService, Task<PessoaDto>>(x => x.AtualizarCreditosServicos(CreditosServicos.Itens.Select(y => y.CreditoServicoDto), _pessoa.Dto.Id));
            _pessoa.Dto.Versao = pessoaDto.Versao;
        }

        /// <summary>
        /// Builds an outgoing movement item for one service. The quantity comes from the hour
        /// string unless it is empty or "000:00", in which case the unit quantity is used. A price
        /// of zero falls back to the service's current sale price.
        /// </summary>
        private ItemDto ObterDtoCriarItem(ProdutoServicoEmpresaDto produtoServicoEmpresa, string quantidadeHora, decimal quantidadeUnidade, decimal preco)
        {
            var quantidade = (quantidadeHora.IsEmpty() || quantidadeHora.Equals("000:00")) ? quantidadeUnidade : RetornarQuantidadeDecimal(quantidadeHora);
            return new ItemDto
            {
                ProdutoServicoEmpresaReferencia = produtoServicoEmpresa.Id,
                QuantidadeInformada = quantidade,
                Estoque = new EstoqueDtoNull(),
                PessoaMovimentacao = _pessoa.Dto,
                EmpresaMovimentacao = ObterEmpresa(),
                PrecoUnitarioInformado = preco.Equals(decimal.Zero) ? produtoServicoEmpresa.Preco.PrecoVendaVigente : preco,
                TecnicoResponsavel = new PessoaDtoNull(),
                TipoMovimentacao = TipoMovimentacao.Saida,
                CalculadoPeloSistema = true,
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia
            };
        }
        /// <summary>
        /// Reads a "000:00" value as three hour digits and two minute digits and returns decimal
        /// hours. For example, 2 hours and 30 minutes gives (2 × 60 + 30) / 60 = 2.5.
        /// </summary>
        public decimal RetornarQuantidadeDecimal(string quantidadeEmHora)
        {
            var horas = HelperString.CopiarTexto(quantidadeEmHora, Sentido.Direita, 3).ToInt();
            var minutos = HelperString.CopiarTexto(quantidadeEmHora, Sentido.Esquerda, 2).ToInt();
            return ((horas) * 60 + minutos) / 60.0M;
        }

        /// <summary>
        /// Fetches the logged-in company as a person synchronously; it is called once for each item
        /// created.
        /// </summary>
        private PessoaDto ObterEmpresa()
        {
            return DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
        }

        /// <summary>
        /// Requires the ManterDavOs permission on MovimentacaoSaida, the administrator function
        /// check, and at least one item with PodeFaturar. A null list or a null Itens makes it
        /// false through the == true comparison.
        /// </summary>
        private bool PodeGerarDavOs()
        {
            return DadosSistema.VerificarPermissao<MovimentacaoSaida, ManterDavOs>()
                && DadosSistema.PodeExecutarFuncao<Model.Sistemas.Administrador, Model.Sistemas.AdministradorIndustria>()
                && CreditosServicos?.Itens?.Any(x => x.PodeFaturar.Equals(true)) == true;
        }

        #endregion

        #region Pesquisa de Produto/Serviço

        #region "Propriedades"

        /// <summary>
        /// Text typed in the search box. After a selection it shows the service's ToText, and it is
        /// cleared on removal, after adding, or after a search error.
        /// </summary>
        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        #endregion

        public ICommand PesquisarProdutoServicoCommand { get; set; }
        public ICommand RemoverProdutoServicoCommand { get; set; }
        public ICommand MudarFocoQuantidadeCommand { get; }
        public ICommand AdicionarServicoCommand { get; set; }
        public ICommand FaturarDocumentoAuxiliarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }

        #endregion

        #region "Pesquisa Produto Serviço Medicamento"

        #region "Métodos"

        /// <summary>
        /// Declared async void, so every error is caught here and shown rather than thrown to the
        /// command.
        /// </summary>
        private async void PesquisarProduto()
        {
            try
            {
                var informacao = InformacaoPesquisa.ToStringEmptyWhenNull();

                // Text such as "3*abc" keeps only the part after the first '*', here "abc".
                if (informacao.Contains("*"))
                    informacao = informacao.Split('*')[1].ToStringEmptyWhenNull();

                // When the input resolves to an internal code, that code is searched instead of
                // the raw text.
                var codigoInternoCodigoBarras = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);
                var objetoPesquisa = new PesquisaDto
                {
                    Informacao = new PesquisaProdutoServicoDto { Informacao = codigoInternoCodigoBarras.IsNotNull() ? codigoInternoCodigoBarras : informacao },
                    Pagina = 1,
                    Tamanho = 2
                };
                if (!informacao.IsNullOrEmpty())
                {
                    var resultado = (await DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisa))).Lista.OfType<ProdutoServicoEmpresaDto>();

                    ProcessarRetornoPesquisa(resultado, informacao);
                    return;
                }
                // Empty text skips the server and goes straight to the list view.
                ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao);
            }
            catch (Exception vex)
            {
                // A selection that is not a service also lands here: its message is shown and the
                // search text is cleared.
                InformacaoPesquisa = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(vex.Message);
            }
        }

        /// <summary>
        /// Exactly one match is selected directly. Zero or several matches open
        /// ProdutoServicoListaView with the search text, and the choice comes back through
        /// CallbackSelecaoProdutoServicoCommandParameter.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa)
        {
            var convertido = resultado.ToListEmptyWhenNull();
            if (convertido.Count == 1)
            {
                SelecionouProdutoServico(convertido.FirstOrDefault());
                return;
            }
            ProdutoServicoCommandParameter = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                CallbackSelecaoProdutoServicoCommandParameter);
            ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);
            _navigation.Navegar("ProdutoServicoListaView", result =>
            { _navigation.Resolucao?.Reset(); }, ProdutoServicoCommandParameter.Parametros);
        }

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }

        protected void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico)
        {
            SelecionouProdutoServico(produtoServico);
        }

        #endregion

        #region "Métodos"

        /// <summary>
        /// Rejects anything that is not exactly a ServicoDto. It then sets the hour or unit format
        /// from the unit of measure and defaults the price to the current sale price. Setting
        /// PodeFocoPreco to true moves focus to the price field through its change callback.
        /// </summary>
        protected void SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            if (!produtoServicoEmpresa.ProdutoServico.Servico.IsExactlyObject<ServicoDto>())
            {
                throw new Exception("Selecione um cadastro do tipo 'Serviço'.");
            }
            MostrarQuantidadeEmHora = produtoServicoEmpresa.ProdutoServico.UnidadeMedida.IsHora;
            Servico = produtoServicoEmpresa;
            Preco = produtoServicoEmpresa.Preco.PrecoVendaVigente;
            InformacaoPesquisa = produtoServicoEmpresa.ToText;
            PodeFocoPreco = true;
        }

        #endregion

        #endregion

        public bool MostrarQuantidadeEmHora
        {
            get { return (bool)GetProperty(() => MostrarQuantidadeEmHora); }
            set { SetProperty(() => MostrarQuantidadeEmHora, value); }
        }

        public bool PodeFocoPreco
        {
            get { return (bool)GetProperty(() => PodeFocoPreco); }
            // MudarFoco runs as the change callback, so focus moves each time this value changes.
            set { SetProperty(() => PodeFocoPreco, value, MudarFoco); }
        }

        /// <summary>
        /// After a 100 ms delay it flips FocoPreco or FocoDescricaoItem. Flipping the flag means
        /// the property changes on every call, even when focus was already requested before.
        /// </summary>
        private void MudarFoco()
        {
            if (PodeFocoPreco)
            {
                MudarFocoPreco();
                return;
            }
            DormirAsync(100, o => { FocoDescricaoItem = !FocoDescricaoItem; });
        }

        public bool FocoDescricaoItem
        {
            get { return (bool)GetProperty(() => FocoDescricaoItem); }
            set { SetProperty(() => FocoDescricaoItem, value); }
        }

        private void MudarFocoPreco()
        {
            DormirAsync(100, o => { FocoPreco = !FocoPreco; });
        }

        public bool FocoPreco
        {
            get { return (bool)GetProperty(() => FocoPreco); }
            set { SetProperty(() => FocoPreco, value); }
        }

        #region "Propriedades"

        /// <summary>
        /// Holds the entered quantity in either format: "000:00" for hour services or a plain
        /// number for unit services. It is stored as-is as the credit string.
        /// </summary>
        public string QuantidadeCreditoHora
        {
            get { return (string)GetProperty(() => QuantidadeCreditoHora); }
            set { SetProperty(() => QuantidadeCreditoHora, value); }
        }

        public decimal Preco
        {
            get { return (decimal)GetProperty(() => Preco); }
            set { SetProperty(() => Preco, value); }
        }

        public ProdutoServicoEmpresaDto Servico
        {
            get { return (ProdutoServicoEmpresaDto)GetProperty(() => Servico); }
            set { SetProperty(() => Servico, value); }
        }

        #endregion

        #region "Métodos"

        private void RemoverServicoReferenciado()
        {
            // The null object makes PodeAdicionar false until a new service is selected.
            Servico = new ProdutoServicoEmpresaDtoNull();
            InformacaoPesquisa = string.Empty;
        }

        public bool PodeAdicionar()
        {
            // Needs a real selected service and a quantity other than empty, "0" or "000:00".
            return Servico.IsNot<ProdutoServicoEmpresaDtoNull>() && Servico.IsNotNull() && !QuantidadeCreditoHora.IsNullOrEmpty() && !QuantidadeCreditoHora.Equals("0") && !QuantidadeCreditoHora.Equals("000:00");
        }

        private async Task Adicionar()
        {
            try
            {
                // Credits are kept one per service. A second add for the same ServicoReferencia
                // merges into the existing entry.
                if (CreditosServicos.Itens.Any(x => x.CreditoServicoDto.ServicoReferencia.Equals(Servico.Id)))
                {
                    var itemExistente = CreditosServicos.Itens.FirstOrDefault(x => x.CreditoServicoDto.ServicoReferencia.Equals(Servico.Id));
                    // Adds the quantities in the existing entry's format. For hours, "005:30" plus
                    // "002:15" gives 5.30 + 2.15 = 7.45, padded to six characters with ":"
                    // restored. For units, "3" plus "2" gives "5".
                    var quantidadeCredito = itemExistente.MostrarQuantidadeEmHora ? (itemExistente.CreditoServicoDto.QuantidadeCredito.Replace(":", ",").TryConvertToDecimal() + QuantidadeCreditoHora.Replace(":", ",").TryConvertToDecimal()).ToStringOrEmpty().PreencherComCaractereEsquerda(6).Replace(",", ":") : (itemExistente.CreditoServicoDto.QuantidadeCredito.ToInt() + QuantidadeCreditoHora.ToInt()).ToStringOrEmpty();
                    // The merged entry takes the currently selected Servico and Preco, so the
                    // price entered now replaces the old one.
                    var item = new ItemCreditoServicoViewModel(new CreditoServicoDto
                    {
                        Servico = Servico,
                        ServicoReferencia = Servico.Id,
                        Preco = Preco,
                        QuantidadeCredito = quantidadeCredito,

                    }, Remover);
                    // The old item is removed and the merged one is appended, which moves it to
                    // the end of the list.
                    CreditosServicos.Remover(itemExistente);
                    CreditosServicos.Adicionar(item);
                }
                else
                {
                    var criarNovoCredito = new CreditoServicoDto
                    {
                        Servico = Servico,
                        ServicoReferencia = Servico.Id,
                        Preco = Preco,
                        QuantidadeCredito = QuantidadeCreditoHora
                    };
                    CreditosServicos.Adicionar(ObterItemCreditoServicoViewModel(criarNovoCredito));
                }
            }
            catch (Exception ex)
            {
                // Logs the error and rethrows it; the finally block still runs first.
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                // Clears the entry fields and returns focus to the description field even when
                // adding failed.
                Servico = new ProdutoServicoEmpresaDtoNull();
                Preco = 0M;
                InformacaoPesquisa = string.Empty;
                QuantidadeCreditoHora = string.Empty;
                MostrarQuantidadeEmHora = false;
                FocoDescricaoItem = true;
                FocoPreco = false;
                PodeFocoPreco = false;
                MudarFoco();
                // The whole person, with the updated credits, is saved after every add attempt.
                await AtualizarPessoa();
            }
        }
        /// <summary>
        /// Copies all credit DTOs into the person DTO and saves the entire person. The returned
        /// version is kept so the next save uses it.
        /// </summary>
        public async Task AtualizarPessoa()
        {
            _pessoa.Dto.CreditosServicos = CreditosServicos.Itens.Select(x => x.CreditoServicoDto);
            var pessoaDto = await DadosSistema.GetService().Canal<IPessoaModuleService, Task<PessoaDto>>(x => x.AtualizarAsync(_pessoa.Dto));
            _pessoa.Dto.Versao = pessoaDto.Versao;
        }
        #endregion

        #region "Propriedades"

        /// <summary>
        /// Each item receives Remover as its callback. Removing an item only changes this list;
        /// nothing is saved at that point.
        /// </summary>
        public Lista<ItemCreditoServicoViewModel> CreditosServicos
        {
            get { return GetProperty(() => CreditosServicos); }
            set { SetProperty(() => CreditosServicos, value); }
        }

        #endregion

        #region "Métodos Privados"

        private ItemCreditoServicoViewModel ObterItemCreditoServicoViewModel(CreditoServicoDto creditoServicoDto)
        {
            return new ItemCreditoServicoViewModel(creditoServicoDto, Remover);
        }

        private void Remover(object itemCreditoServicoViewModel)
        {
            CreditosServicos.Remover(itemCreditoServicoViewModel as ItemCreditoServicoViewModel);
        }

        #endregion

        #region "Métodos Publicos"
        /// <summary>
        /// Builds the item list from Dto, skipping credits that are empty, "000:00", "0" or "0,0".
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CreditosServicos = new Lista<ItemCreditoServicoViewModel>();
            CreditosServicos.Adicionar(Dto.Where(x => !x.QuantidadeCredito.IsEmpty() && x.QuantidadeCredito != "000:00" && x.QuantidadeCredito != "0" && x.QuantidadeCredito != "0,0")
                .Select(ObterItemCreditoServicoViewModel));
            MostrarQuantidadeEmHora = false;
        }

        /// <summary>
        /// Acts only when the target is a PessoaDto; for any other type it returns without calling
        /// the base. The person's credits are replaced with the current items' DTOs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            if (pessoa.IsNull())
            {
                return;
            }
            pessoa.CreditosServicos = CreditosServicos.Itens.Select(x => x.CreditoServicoDto);
            base.AtualizarDto(ref pessoa);
        }

        /// <summary>
        /// This section never blocks validation of the form.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }
        #endregion
    }
}
