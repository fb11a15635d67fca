/*
 * Drives the rental form panel. ProjetarLocacao fills the bindable properties from a LocacaoDto.
 * The user then picks a client, a rentable object and a service through search commands: a single
 * hit is taken directly, otherwise a list view opens with a callback. Gravar copies the properties
 * back into the DTO, appends a history entry, packs the attachments and sends the DTO to the
 * rental service. Saving is enabled only after VerificarDisponibilidadeLocacaoObjeto accepts the
 * period, because any date change clears ExibirSelecionarLocacao again. After a save the left map
 * panel is refreshed and the right selector is unwound.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Locacoes.ViewModels.MapaLocacoes;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Convert = System.Convert;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Otus.Modulo.Locacoes.ViewModels.Paineis
{
    /// <summary>
    /// Property values are kept by the base class through GetProperty/SetProperty. Setters given a
    /// third argument run that callback after storing a new value, which is how picking a person,
    /// object or service updates the flags, the text boxes and the focus properties below.
    /// </summary>
    public class PainelFichaLocacao : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Takes a view name, a navigation-result callback and parameters. Every call in this class
        /// passes an empty result callback.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegar;
        /// <summary>
        /// Description of the status that was selected when the rental was projected. Gravar
        /// records it as the old status in the history entry, so ProjetarLocacao must have run
        /// before a save.
        /// </summary>
        private string _situacaoLocacao;

        public bool IsImage;
        /// <summary>
        /// Images the user removed, plus the removed images that ProjetarLocacao copies from the
        /// DTO. SalvarAnexos sends them as image entries of AnexosExluidos.
        /// </summary>
        public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();
        public Lista<ArquivoViewModel> ArquivosExcluidos { get; set; } = new Lista<ArquivoViewModel>();

        /// <summary>
        /// Leaves the service, the selectors, the navigation delegate and every command null. Only
        /// the four-argument constructor wires the commands.
        /// </summary>
        public PainelFichaLocacao()
        {
        }

        public PainelFichaLocacao(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, Action<string, Action<NavigationResult>, NavigationParameters> navegar)
        {
            _navegar = navegar;
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;

            // Commands built with a second delegate use it as CanExecute. Saving needs a service
            // and a passed period check, the availability check needs start <= end, and removal
            // needs a real person or object.
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
            VerificarDisponibilidadeDatasCommand = new DelegateCommand(VerificarDisponibilidadeLocacaoObjeto, PodeVerificarDisponibilidadeObjeto);

            CarregarImagemCommand = new DelegateCommand(CarregarImagem);
            CarregarArquivoCommand = new DelegateCommand(CarregarArquivo);
            RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
            RemoverArquivoCommand = new DelegateCommand<ArquivoViewModel>(RemoverArquivo);

            AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
            AbrirAnexoArquivoCommand = new DelegateCommand<ArquivoViewModel>(AbrirAnexoArquivo);


            PesquisarProdutoServicoCommand = new DelegateCommand(PesquisarProduto);
            PesquisarPessoaCommand = new DelegateCommand(PesquisarPessoa);
            PesquisarObjetoCommand = new DelegateCommand(PesquisarObjeto);
            RemoverObjetoCommand = new DelegateCommand(RemoverObjeto, PodeRemoverObjeto);
            RemoverPessoaCommand = new DelegateCommand(RemoverPessoa, PodeRemoverPessoa);

        }

        public string NumeroLocacao
        {
            get => GetProperty(() => NumeroLocacao);
            set => SetProperty(() => NumeroLocacao, value);
        }

        /// <summary>
        /// True while the rental is transient. That is the case where ProjetarLocacao fills
        /// NumeroLocacao from the service sequence plus one instead of from a stored number.
        /// </summary>
        public bool SequenciaNumeracaoVisivel => LocacaoDto.IsTransient();

        public ObjetoDto Objeto
        {
            get => GetProperty(() => Objeto);
            set => SetProperty(() => Objeto, value, () =>
            {
                // TemPessoaObjeto needs both a real person and a real object. Null and the
                // Null-object types both count as absent.
                TemPessoaObjeto = Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>() && Objeto.IsNotNull() && Objeto.IsNot<ObjetoDtoNull>();
                // Overwrites the search text with Descricao. CallbackObjeto sets ToText just
                // before assigning Objeto, so after a selection the box shows Descricao.
                InformacaoPesquisaObjeto = Objeto.Descricao;
                // Moves focus to the period fields once an object is chosen.
                FocoDisponibilidade = true;
            });
        }

        public string InformacaoPesquisaObjeto
        {
            get => GetProperty(() => InformacaoPesquisaObjeto);
            set => SetProperty(() => InformacaoPesquisaObjeto, value);
        }

        public bool FocoServico
        {
            get => GetProperty(() => FocoServico);
            set => SetProperty(() => FocoServico, value);
        }

        public bool FocoDisponibilidade
        {
            get => GetProperty(() => FocoDisponibilidade);
            set => SetProperty(() => FocoDisponibilidade, value);
        }

        public bool FocoObjeto
        {
            get => GetProperty(() => FocoObjeto);
            set => SetProperty(() => FocoObjeto, value);
        }

        public LocacaoDto LocacaoDto
        {
            get => GetProperty(() => LocacaoDto);
            set => SetProperty(() => LocacaoDto, value);
        }

        public string NomeCliente
        {
            get => GetProperty(() => NomeCliente);
            set => SetProperty(() => NomeCliente, value);
        }

        public PessoaDto Pessoa
        {
            get => GetProperty(() => Pessoa);
            set => SetProperty(() => Pessoa, value, () =>
            {
                // Same rule as in the Objeto setter, so the flag is correct whichever of the two
                // is picked last.
                TemPessoaObjeto = Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>() && Objeto.IsNotNull() && Objeto.IsNot<ObjetoDtoNull>();
                // CallbackPessoa replaces this with ToText right after assigning Pessoa, so after
                // a search the box shows ToText rather than Nome.
                NomeCliente = Pessoa.Nome;
                FocoObjeto = true;
            });
        }
        public DateTime DataInicialLocacao
        {
            get => GetProperty(() => DataInicialLocacao);
            set => SetProperty(() => DataInicialLocacao, value, () =>
            {
                // Any change to either date hides the save option. ExibirSelecionarLocacao is part
                // of PodeGravar, so the availability check must run again after a date is edited.
                ExibirSelecionarLocacao = false;
            });
        }

        public DateTime DataFinalLocacao
        {
            get => GetProperty(() => DataFinalLocacao);
            set => SetProperty(() => DataFinalLocacao, value, () =>
            {
                ExibirSelecionarLocacao = false;
            });
        }

        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }

        public Lista<SituacaoLocacao> SituacaoLocacao
        {
            get => GetProperty(() => SituacaoLocacao);
            set => SetProperty(() => SituacaoLocacao, value);
        }

        /// <summary>
        /// Zero means "not set". SelecionouProdutoServico fills in the service's current sale price
        /// only while this is zero.
        /// </summary>
        public decimal PrecoUnitario
        {
            get => GetProperty(() => PrecoUnitario);
            set => SetProperty(() => PrecoUnitario, value);
        }

        public decimal TotalPrePagamento
        {
            get => GetProperty(() => TotalPrePagamento);
            set => SetProperty(() => TotalPrePagamento, value);
        }

        /// <summary>
        /// Set true by a passed availability check or by projecting an existing rental. Set false
        /// by any date change or by a failed check.
        /// </summary>
        public bool ExibirSelecionarLocacao
        {
            get => GetProperty(() => ExibirSelecionarLocacao);
            set => SetProperty(() => ExibirSelecionarLocacao, value);
        }

        /// <summary>
        /// The label follows the global hourly-pricing flag: "Hora" when it is on, otherwise
        /// "Data". The flag is read on each access.
        /// </summary>
        public string TituloDataHora => Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor ? "Hora" : "Data";

        public string InformacaoPesquisa
        {
            get => GetProperty(() => InformacaoPesquisa);
            set => SetProperty(() => InformacaoPesquisa, value);
        }

        public ProdutoServicoEmpresaDto ProdutoServico
        {
            get => GetProperty(() => ProdutoServico);
            set => SetProperty(() => ProdutoServico, value, () =>
            {
                // The value counts as absent only when the ProdutoServicoEmpresaDtoNull type is
                // assigned.
                TemServico = ProdutoServico.IsNot<ProdutoServicoEmpresaDtoNull>();
            });
        }

        public bool TemServico
        {
            get => GetProperty(() => TemServico);
            set => SetProperty(() => TemServico, value);
        }

        public Lista<ImagemViewModel> Imagens
        {
            get => GetProperty(() => Imagens);
            set => SetProperty(() => Imagens, value);
        }

        public Lista<ArquivoViewModel> Arquivos
        {
            get => GetProperty(() => Arquivos);
            set => SetProperty(() => Arquivos, value);
        }

        public bool TemPessoaObjeto
        {
            get => GetProperty(() => TemPessoaObjeto);
            set => SetProperty(() => TemPessoaObjeto, value);
        }

        public bool FocoPreco
        {
            get => GetProperty(() => FocoPreco);
            set => SetProperty(() => FocoPreco, value);
        }

        #region Pessoa

        /// <summary>
        /// Declared async void because a command calls it and nothing awaits it, so any exception
        /// has to be caught and shown here. It searches active clients by the typed name, asking
        /// for page 1 with up to 100 results.
        /// </summary>
        private async void PesquisarPessoa()
        {
            try
            {
                var objetoPesquisaHospedes = new PesquisaDto
                {
                    Informacao = new PesquisaPessoaDto
                    {
                        Informacao = NomeCliente.ToStringEmptyWhenNull(),
                        TipoPessoaCadastro = TipoPessoaCadastro.Cliente
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                var pessoaDto = await _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisaHospedes));


                ProcessarRetornoPesquisa(pessoaDto.Lista.OfType<PessoaDto>());
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }

        }

        /// <summary>
        /// Exactly one match is taken directly. Zero or several matches open PessoaListaView
        /// prefiltered by the typed name. There, the validator accepts only people with a real
        /// Cliente record who are not the system's reserved consumer. For example, a unique name is
        /// selected with no list shown, while a search that finds nothing still opens the list.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<PessoaDto> resultado)
        {
            var lista = resultado.ToListEmptyWhenNull();

            if (lista.Count == 1)
            {
                CallbackPessoa(lista.FirstOrDefault());
                return;
            }

            PessoaCommandParameter = new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallbackPessoa,
                new ValidateParameterPessoa<PessoaDto>(x => x.Cliente.IsNot<ClienteDtoNull>() && !x.ConsumidorReservadoSistema,
                    "Selecione uma pessoa do tipo 'Cliente'!", TipoPessoaCadastro.Cliente, HorizontalAlignment.Center));
            PessoaCommandParameter.Parametros.Add("TipoPessoaCadastro", TipoPessoaCadastro.Cliente);
            PessoaCommandParameter.Parametros.Add("InformacaoPesquisa", NomeCliente);
            _navegar.Invoke("PessoaListaView", navigationResult => { }, PessoaCommandParameter.Parametros);
        }

        /// <summary>
        /// Assigning Pessoa first runs its setter, which sets NomeCliente to Nome. The next line
        /// then replaces that with ToText.
        /// </summary>
        private void CallbackPessoa(PessoaDto pessoa)
        {
            Pessoa = pessoa;
            NomeCliente = pessoa.ToText;
        }

        public SelecaoValidacaoCommandParameter<PessoaDto> PessoaCommandParameter { get; set; }

        private bool PodeRemoverPessoa()
        {
            return Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>();
        }

        /// <summary>
        /// Uses the Null-object rather than null, so the setters' IsNot checks and the Nome read
        /// keep working. TemPessoaObjeto becomes false.
        /// </summary>
        private void RemoverPessoa()
        {
            Pessoa = new PessoaDtoNull();
            NomeCliente = string.Empty;
        }

        #endregion
        #region Objeto

        /// <summary>
        /// Unlike the other searches, this one waits for the service result synchronously through
        /// .Result. With an empty search box it opens ObjetoListaView straight away, passing
        /// Pessoa.Id under the InformacaoPesquisa key. Otherwise it searches active objects (page
        /// 1, up to 100), takes a single hit directly, and opens the list for zero or several hits.
        /// </summary>
        private void PesquisarObjeto()
        {
            try
            {
                // The list's validator accepts only objects whose Locacao flag is set.
                var locacaoCommandParameter = new SelecaoValidacaoCommandParameter<ObjetoDto>("ObjetoListaView", CallbackObjeto, new ValidateParameter<ObjetoDto>(x => x.Locacao, "Selecione um objeto do tipo 'Locação'.", HorizontalAlignment.Center));

                if (string.IsNullOrWhiteSpace(InformacaoPesquisaObjeto))
                {
                    locacaoCommandParameter.AdicionarParametro("InformacaoPesquisa", Pessoa.Id);
                    _navegar.Invoke("ObjetoListaView", result => { }, locacaoCommandParameter.Parametros);
                    return;
                }
                locacaoCommandParameter.AdicionarParametro("InformacaoPesquisa", InformacaoPesquisaObjeto);

                var retornoPesquisa = _service.Canal<IObjetoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(InformacaoPesquisaObjeto, 1, 100)).Result;

                if (retornoPesquisa.Lista.Count() == 1)
                {
                    CallbackObjeto(retornoPesquisa.Lista.FirstOrDefault() as ObjetoDto);
                    return;
                }

                _navegar.Invoke("ObjetoListaView", result => { }, locacaoCommandParameter.Parametros);
            }
            catch (Exception exception)
            {
                // Errors are shown and not rethrown, so the command never faults.
                exception.ShowLastException();
            }



        }

        private void CallbackObjeto(ObjetoDto objetoDto)
        {
            // The same check as the list's validator is repeated here, because the single-hit path
            // calls this callback without going through the list.
            if (!objetoDto.Locacao)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um objeto do tipo 'Locação'.");
                return;
            }

            InformacaoPesquisaObjeto = objetoDto.ToText;
            Objeto = objetoDto;
        }

        private bool PodeRemoverObjeto()
        {
            return Objeto.IsNotNull() && Objeto.IsNot<ObjetoDtoNull>();
        }

        private void RemoverObjeto()
        {
            // The Null-object keeps the Objeto setter's Descricao read valid, and TemPessoaObjeto
            // becomes false.
            Objeto = new ObjetoDtoNull();
            InformacaoPesquisa = string.Empty;
        }

        #endregion
        #region ProdutoServico

        /// <summary>
        /// The same async void pattern as PesquisarPessoa, with errors caught locally.
        /// </summary>
        private async void PesquisarProduto()
        {
            try
            {
                var informacao = InformacaoPesquisa.ToStringEmptyWhenNull();

                // Only the text after the first '*' is kept, taken up to any second '*'. For
                // example, "3*7891000" searches "7891000", "a*b*c" searches "b", and "5*" leaves
                // an empty key.
                if (informacao.Contains("*"))
                {
                    informacao = informacao.Split('*')[1].ToStringEmptyWhenNull();
                }

                // When the barcode service returns a code, that code is searched instead of the
                // typed text.
                var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);

                var objetoPesquisa = new PesquisaDto
                {
                    Informacao = new PesquisaProdutoServicoDto
                    {
                        Informacao = codigoInterno.IsNotNull() ? codigoInterno : informacao
                    },
                    Pagina = 1,
                    Tamanho = 100
                };
                // Empty text skips the service call and goes straight to the list view with no
                // results.
                if (!informacao.IsNullOrEmpty())
                {
                    var pessoaDto = await DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisa));
                    // The list view gets the typed key, not the code derived from the barcode.
                    ProcessarRetornoPesquisa(pessoaDto.Lista.OfType<ProdutoServicoEmpresaDto>(), informacao);
                    return;
                }

                ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao);
            }
            catch (Exception exception)
            {
                // The search box is cleared before the error is shown.
                InformacaoPesquisa = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }

        }

        /// <summary>
        /// One match is selected directly. Otherwise ProdutoServicoListaView opens, and its
        /// validator requires ProdutoServico.Servico to be exactly ServicoDto, not a subtype.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa)
        {
            var lista = resultado.ToListEmptyWhenNull();

            if (lista.Count == 1)
            {
                SelecionouProdutoServico(lista.FirstOrDefault());
                return;
            }

            ProdutoServicoCommandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", CallbackSelecaoProdutoServicoCommandParameter,
                new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Servico.IsExactlyObject<ServicoDto>(), "Selecione um cadastro do tipo 'Serviço'.", HorizontalAlignment.Center));
            ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);
            _navegar.Invoke("ProdutoServicoListaView", navigationResult => { }, ProdutoServicoCommandParameter.Parametros);
        }

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }

        protected void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico)
        {
            SelecionouProdutoServico(produtoServico);
        }

        protected void SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            // Repeated here because a single search hit arrives without passing through the list's
            // validator.
            if (!produtoServicoEmpresa.ProdutoServico.Servico.IsExactlyObject<ServicoDto>())
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um cadastro do tipo 'Serviço'.");
                return;
            }

            ProdutoServico = produtoServicoEmpresa;
            InformacaoPesquisa = produtoServicoEmpresa.ToText;
            FocoPreco = true;

            // A nonzero price is kept, so a price that was loaded or typed earlier survives a
            // service change. For example, 0 becomes the service's PrecoVendaVigente, while 120
            // stays 120.
            PrecoUnitario = PrecoUnitario.Equals(decimal.Zero) ? produtoServicoEmpresa.Preco.PrecoVendaVigente : PrecoUnitario;
        }

        #endregion

        /// <summary>
        /// Reads the whole file into memory and stores it as a bitmap, with the full path as
        /// FileName and today's date. Nothing is sent until Gravar runs SalvarAnexos.
        /// </summary>
        private void CarregarImagem()
        {

            var openFile = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione uma imagem",
                Filter = "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png"
            };

            if (openFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var image = File.ReadAllBytes(openFile.FileName).ToBitmapSource();

            Imagens.Adicionar(new ImagemViewModel(image, openFile.FileName, DateTime.Now.FormatarData(FormatoData.DiaMesAno)));
        }

        /// <summary>
        /// Moving the item into ImagensExcluidas lets the next save report the removal through
        /// AnexosExluidos.
        /// </summary>
        private void RemoverImagem(ImagemViewModel obj)
        {
            Imagens.Remover(obj);
            ImagensExcluidas.Adicionar(obj);
        }

        private void CarregarArquivo()
        {
            var openFile = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um arquivo",
                Filter = "Pdf Files (*.pdf)|*.pdf|Arquivos de texto (*.txt)|*.txt"
            };

            if (openFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The file is kept as Base64 text. AbrirAnexoArquivo decodes it back to bytes.
            var arquivoEmBytes = Convert.ToBase64String(File.ReadAllBytes(openFile.FileName));
            // The display name is the file name with every '-' removed: "contrato-a.pdf" becomes
            // "contratoa.pdf". FileName keeps the full path.
            var nomeArquivo = openFile.SafeFileName.Replace("-", "");

            Arquivos.Adicionar(new ArquivoViewModel(arquivoEmBytes, openFile.FileName, nomeArquivo, DateTime.Now.FormatarData(FormatoData.DiaMesAno)));

        }

        private void RemoverArquivo(ArquivoViewModel obj)
        {
            Arquivos.Remover(obj);
            ArquivosExcluidos.Adicionar(obj);
        }

        /// <summary>
        /// The fetch runs on a new thread. Its await continuation has no UI context, so list
        /// changes, errors and hiding the loader all go through ThreadPrincipal.Executar. This
        /// method is called from ProjetarLocacao right after the images embedded in the DTO have
        /// been decoded.
        /// </summary>
        private void ObterImagens(string locacaoReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo imagens...");
            new Thread(async () =>
            {
                try
                {
                    var imagens =
                        await _service.Canal<ILocacaoModuleService, Task<IEnumerable<AnexoLocacaoDto>>>(service => service.ObterImagens(locacaoReferencia));

                    ThreadPrincipal.Executar(() =>
                    {
                        foreach (var anexo in imagens)
                        {
                            var imagem = new ImagemViewModel(anexo.Image.ToBitmapSource(), anexo.FileName, anexo.DataCriacao.FormatarData(FormatoData.DiaMesAno));

                            // An image is skipped when one with identical bytes is already listed,
                            // so images already decoded from the DTO are not duplicated. Every
                            // fetched image is compared against every listed one.
                            if (!Imagens.Existe(x => x.Imagem.ToArrayByte().SequenceEqual(imagem.Imagem.ToArrayByte())))
                            {
                                // An image is also skipped when its FileName is among the DTO's
                                // removed image entries at the moment the results arrive.
                                if (!anexo.FileName.In(LocacaoDto.AnexosExluidos.Where(x => x.IsImage).Select(anexos => anexos.FileName).ToArray()))
                                {
                                    Imagens.Adicionar(imagem);
                                }
                            }
                        }
                    });

                }
                catch (Exception exception)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        exception.ShowLastException();
                    });
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        /// <summary>
        /// Follows the same threading and filtering pattern as ObterImagens, but for files. The
        /// duplicate test compares the Base64 text character by character, and exclusion uses
        /// removed entries whose IsImage is false.
        /// </summary>
        private void ObterArquivos(string locacaoReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo arquivos...");
            new Thread(async () =>
            {
                try
                {
                    var arquivos =
                        await _service.Canal<ILocacaoModuleService, Task<IEnumerable<AnexoLocacaoDto>>>(service => service.ObterArquivos(locacaoReferencia));

                    ThreadPrincipal.Executar(() =>
                    {
                        foreach (var anexo in arquivos)
                        {
                            var arquivo = new ArquivoViewModel(anexo.Arquivo, anexo.FileName, anexo.NomeArquivo, anexo.DataCriacao.FormatarData(FormatoData.DiaMesAno));

                            if (!Arquivos.Existe(x => x.Arquivo.SequenceEqual(arquivo.Arquivo)))
                            {
                                if (!anexo.FileName.In(LocacaoDto.AnexosExluidos.Where(x => !x.IsImage).Select(x => x.FileName).ToArray()))
                                {
                                    Arquivos.Adicionar(arquivo);
                                }
                            }
                        }
                    });
                }
                catch (Exception exception)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        exception.ShowLastException();
                    });
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);

                }
            }).Start();
        }

        /// <summary>
        /// Writes the image into a Temp folder next to the executable and opens it with the shell's
        /// default program. A file of the same name already in that folder is overwritten.
        /// </summary>
        private void AbrirAnexoImagem(ImagemViewModel obj)
        {
            //Cria diretório para salvar as imagens
            var caminhoTemporario = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");
            if (!Directory.Exists(caminhoTemporario))
            {
                Directory.CreateDirectory(caminhoTemporario).Attributes = FileAttributes.Directory;
            }

            var caminhoAnexo = CaminhoAnexoTemporario(caminhoTemporario, obj.FileName);

            try
            {
                File.WriteAllBytes(caminhoAnexo, obj.Imagem.ToArrayByte());
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar a imagem na pasta " + caminhoTemporario);
            }

            Process.Start(caminhoAnexo);
        }

        /// <summary>
        /// Only the last path segment is kept, so "C:\docs\a.png" maps to "&lt;Temp&gt;\a.png". Two
        /// attachments with the same name from different folders map to the same temp file.
        /// </summary>
        private static string CaminhoAnexoTemporario(string caminhoTemporario, string fileName)
        {
            return Path.Combine(caminhoTemporario, Path.GetFileName(fileName));
        }

        private void AbrirAnexoArquivo(ArquivoViewModel obj)
        {
            //Cria diretório para salvar os arquivos
            var caminhoTemporario = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");
            if (!Directory.Exists(caminhoTemporario))
            {
                Directory.CreateDirectory(caminhoTemporario).Attributes = FileAttributes.Directory;
            }

            var caminhoAnexo = CaminhoAnexoTemporario(caminhoTemporario, obj.FileName);

            try
            {
                // Invalid Base64 throws FormatException, which the catch below turns into a
                // message.
                var bytes = Convert.FromBase64String(obj.Arquivo);

                File.WriteAllBytes(caminhoAnexo, bytes);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar arquivo na pasta " + caminhoTemporario);
            }

            Process.Start(caminhoAnexo);

        }

        private bool PodeGravar()
        {
            // Requires a chosen service and the period flag set by the availability check or by
            // projecting an existing rental.
            return ProdutoServico.IsNot<ProdutoServicoEmpresaDtoNull>() && ExibirSelecionarLocacao;
        }

        /// <summary>
        /// Saving follows a fixed order. The history is built while LocacaoDto still shows whether
        /// it is transient, then the form values are copied in, and SalvarAnexos packs the
        /// attachments before the service call so they travel with the DTO. On any error the
        /// exception is shown and rethrown, so VoltarTudo is skipped and the form stays open.
        /// </summary>
        public async Task Gravar()
        {
            try
            {
                // A Null-object DTO is replaced so its fields can be written.
                if (LocacaoDto.Is<LocacaoDtoNull>())
                {
                    LocacaoDto = new LocacaoDto();
                }

                var situacao = SituacaoLocacao.ItemSelecionado;

                // Keeps the existing history and appends one entry: "Incluído" for a transient
                // rental, "Editado" otherwise. The entry records the old status description
                // captured in ProjetarLocacao and the newly selected status.
                var history = new Lista<HistoricoLocacaoDto>();
                history.Adicionar(LocacaoDto.HistoricoLocacao);
                history.Adicionar(new HistoricoLocacaoDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $"{DadosSistema.NomeUsuario}",
                    Titulo = (LocacaoDto.IsTransient()) ? "Incluído" : "Editado",
                    SituacaoAntiga = _situacaoLocacao,
                    NovaSituacaoLocacao = new SituacaoLocacaoDto
                    {
                        Codigo = situacao.Codigo,
                        Descricao = situacao.Descricao,
                        Cor = situacao.Cor
                    }
                });

                LocacaoDto.HistoricoLocacao = history.Itens;

                LocacaoDto.DataInicialLocacao = DataInicialLocacao;
                LocacaoDto.DataFinalLocacao = DataFinalLocacao;
                LocacaoDto.ObjetoLocacao = Objeto;
                LocacaoDto.Pessoa = Pessoa;
                LocacaoDto.Observacao = Observacao;
                LocacaoDto.ProdutoServico = ProdutoServico;
                LocacaoDto.Usuario = DadosSistema.NomeUsuario;
                LocacaoDto.SituacaoLocacao = new SituacaoLocacaoDto
                {
                    Codigo = situacao.Codigo,
                    Descricao = situacao.Descricao,
                    Cor = situacao.Cor
                };
                LocacaoDto.PrecoUnitario = PrecoUnitario;
                LocacaoDto.TotalPrePagamento = TotalPrePagamento;
                // The displayed number, including the sequence-plus-one value for a new rental,
                // becomes the stored number.
                LocacaoDto.NumeroLocacao = NumeroLocacao.ToLong();

                SalvarAnexos();

                var locacaoDto = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarLocacao(LocacaoDto));

                await AtualizarPainelEsquerdo(locacaoDto);

            }
            catch (Exception e)
            {
                e.ShowLastException();
                throw;
            }
            _seletorDireito.VoltarTudo();
        }

        /// <summary>
        /// While LocacaoDto is transient, the left panel reloads its rentals and is then positioned
        /// on this Id. Otherwise the existing entry is updated in place before positioning.
        /// </summary>
        public async Task AtualizarPainelEsquerdo(LocacaoDto locacaoDto)
        {
            if (LocacaoDto.IsTransient())
            {
                await _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().ProjetarLocacoes();
                _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.Posicionar(x => x.Id.Equals(LocacaoDto.Id));
            }
            else
            {
                _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Atualizar(LocacaoDto);
                _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.Posicionar(x => x.Id.Equals(LocacaoDto.Id));
            }
        }

        /// <summary>
        /// Rebuilds both DTO attachment collections from the four lists on every save. Current
        /// images are compressed, current files carry their Base64 text and name, and removed items
        /// carry only FileName. File entries never set IsImage, so it keeps its default of false,
        /// which is how ProjetarLocacao and ObterArquivos tell files from images.
        /// </summary>
        public void SalvarAnexos()
        {
            var anexosImagens = Imagens.Itens.Select(x => new AnexoLocacaoDto
            {
                FileName = x.FileName,
                Image = x.Imagem.Compress(),
                IsImage = true
            }).ToListEmptyWhenNull();

            var imagensRemovidas = ImagensExcluidas.Itens.Select(x => new AnexoLocacaoDto
            {
                FileName = x.FileName,
                IsImage = true
            }).ToListEmptyWhenNull();

            var anexosArquivos = Arquivos.Itens.Select(x => new AnexoLocacaoDto
            {
                FileName = x.FileName,
                Arquivo = x.Arquivo,
                NomeArquivo = x.NomeArquivo
            }).ToListEmptyWhenNull();

            var arquivosRemovidos = ArquivosExcluidos.Itens.Select(x => new AnexoLocacaoDto
            {
                FileName = x.FileName,
            }).ToListEmptyWhenNull();

            LocacaoDto.Anexos = anexosImagens.Union(anexosArquivos);
            LocacaoDto.AnexosExluidos = imagensRemovidas.Union(arquivosRemovidos);
        }

        /// <summary>
        /// Loads a rental into the form and must run before Gravar, because it sets
        /// _situacaoLocacao, the status list and the attachment lists. Person and object are
        /// assigned first, and then the focus flags their setters raised are cleared.
        /// </summary>
        public void ProjetarLocacao(LocacaoDto locacaoDto)
        {
            LocacaoDto = locacaoDto;
            Objeto = locacaoDto.ObjetoLocacao;
            Pessoa = locacaoDto.Pessoa;

            FocoObjeto = false;
            FocoDisponibilidade = false;
            FocoServico = false;
            FocoPreco = false;

            // The title depends on null or the Null-object type. The numbering below depends on
            // IsTransient instead.
            Titulo = locacaoDto.IsNull() || locacaoDto.Is<LocacaoDtoNull>() ? "Inclusão de locação" : "Edição de locação";

            if (locacaoDto.IsTransient())
            {
                // The next number is the service sequence plus one: a sequence of 41 shows "42".
                // It is only a displayed value until Gravar stores it.
                var result = DadosSistema.GetService().Canal<ILocacaoModuleService, int>(a => a.ObterSequenciaLocacao()) + 1;
                NumeroLocacao = result.ToString();
            }
            else
            {
                NumeroLocacao = locacaoDto.NumeroLocacao.ToString();
            }

            // DateTime.MinValue means unset. The start defaults to now and the end to now plus one
            // day.
            DataInicialLocacao = locacaoDto.DataInicialLocacao.Equals(DateTime.MinValue) ? DateTime.Now : locacaoDto.DataInicialLocacao;
            DataFinalLocacao = locacaoDto.DataFinalLocacao.Equals(DateTime.MinValue) ? DateTime.Now.AddDays(1) : locacaoDto.DataFinalLocacao;
            Observacao = locacaoDto.Observacao;
            TotalPrePagamento = locacaoDto.TotalPrePagamento;

            // The status choices are SituacoesLocacoes.Dados without codes 4, 5 and 99.
            SituacaoLocacao = new Lista<SituacaoLocacao>();
            SituacaoLocacao.Adicionar(SituacoesLocacoes.Dados);
            SituacaoLocacao.Remover(SituacaoLocacao.Itens.FirstOrDefault(x => x.Codigo.Equals(4)));
            SituacaoLocacao.Remover(SituacaoLocacao.Itens.FirstOrDefault(x => x.Codigo.Equals(5)));
            SituacaoLocacao.Remover(SituacaoLocacao.Itens.FirstOrDefault(x => x.Codigo.Equals(99)));

            // A status code of 0 (none stored) selects code 2. Otherwise the stored code is
            // selected.
            SituacaoLocacao.Posicionar(x => x.Codigo.Equals((locacaoDto.SituacaoLocacao.Codigo.Equals(0) ? 2 : locacaoDto.SituacaoLocacao.Codigo)));

            _situacaoLocacao = SituacaoLocacao.ItemSelecionado.Descricao;

            // For a new rental with a default service configured, that service and its current
            // price replace whatever the DTO holds. Otherwise the DTO's own service and unit price
            // are shown.
            if (LocacaoDto.IsTransient() && !Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.ServicoPadraoLocacao.Referencia.IsEmpty())
            {
                var produtoServica = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new[] { Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.ServicoPadraoLocacao.Referencia }));
                ProdutoServico = produtoServica.FirstOrDefault();
                PrecoUnitario = produtoServica.FirstOrDefault().Preco.PrecoVendaVigente;
                InformacaoPesquisa = ProdutoServico.ToText ?? string.Empty;
            }
            else
            {
                ProdutoServico = locacaoDto.ProdutoServico;
                PrecoUnitario = locacaoDto.PrecoUnitario;
                InformacaoPesquisa = ProdutoServico.ToText ?? string.Empty;
            }

            // Existing rentals start with saving enabled. New ones must pass the availability
            // check first.
            ExibirSelecionarLocacao = !locacaoDto.IsTransient();

            // Previously removed attachments go into the removal lists without data, so the next
            // save sends them in AnexosExluidos again.
            ImagensExcluidas.Adicionar(locacaoDto.AnexosExluidos.Where(anexo => anexo.IsImage).Select(anexo => new ImagemViewModel(null, anexo.FileName, anexo.DataCriacao.FormatarData(FormatoData.DiaMesAno))));
            Imagens = new Lista<ImagemViewModel>();

            //Obtém as imagens que foram vinculadas a esta locação
            foreach (var anexo in locacaoDto.Anexos.Where(x => x.IsImage))
            {
                // This reverses the Compress done in SalvarAnexos. These images get an empty
                // FileName, and ObterImagens later skips server images with matching bytes.
                var bitmap = anexo.Image.Decompress().ToBitmapSource();
                Imagens.Adicionar(new ImagemViewModel(bitmap, string.Empty,
                    anexo.DataCriacao.FormatarData(FormatoData.DiaMesAno)));
            }

            ObterImagens(locacaoDto.Id);

            ArquivosExcluidos.Adicionar(locacaoDto.AnexosExluidos.Where(anexo => !anexo.IsImage).Select(anexo => new ArquivoViewModel(null, anexo.FileName, null, anexo.DataCriacao.FormatarData(FormatoData.DiaMesAno))));
            Arquivos = new Lista<ArquivoViewModel>();
            //Obtém os arquivos que foram vinculadas a esta locação
            foreach (var anexo in locacaoDto.Anexos.Where(x => !x.IsImage))
            {
                // Embedded files also get empty FileName and NomeArquivo, and ObterArquivos skips
                // server files whose Base64 text matches.
                Arquivos.Adicionar(new ArquivoViewModel(anexo.Arquivo, string.Empty, string.Empty, anexo.DataCriacao.FormatarData(FormatoData.DiaMesAno)));
            }

            ObterArquivos(locacaoDto.Id);

        }

        public bool PodeVerificarDisponibilidadeObjeto()
        {
            // Equal start and end are allowed.
            return DataInicialLocacao <= DataFinalLocacao;
        }

        /// <summary>
        /// Returns true when the two periods overlap. For an existing 10-15 and a new 14-20,
        /// 10&lt;20 and 14&lt;15, so the result is true. A new 15-20 matches no clause, because
        /// 15&lt;15 is false, so periods that only touch end to start count as free.
        /// </summary>
        public static bool VerificarPeriodos(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada, DateTime dataInicialNova, DateTime dataFinalNova)
        {
            if ((dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada) ||
                (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada) ||
                (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada) ||
                (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada))
            {
                return true;
            }
            return false;
        }

        public void VerificarDisponibilidadeLocacaoObjeto()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Verificando disponibilidades...");
                // Asks for the object's active rentals, drops this rental by Id, and keeps those
                // whose period overlaps the chosen one.
                var locacoesDoObjeto = _service.Canal<ILocacaoModuleService, IEnumerable<LocacaoDto>>(x => x.ObterLocacoesEmAtividadePorObjeto(Objeto.Id)).Where(x => x.Id != LocacaoDto.Id).Where(x => VerificarPeriodos(x.DataInicialLocacao, x.DataFinalLocacao, DataInicialLocacao, DataFinalLocacao)).ToListEmptyWhenNull();

                // The object counts as full when the overlapping count reaches its capacity. With
                // capacity 2, one overlap passes and two fail. With capacity 0, every check fails.
                if (locacoesDoObjeto.Count >= Objeto.QuantidadeLocacaoMesmoPeriodo)
                {

                    DialogoFactory.MostrarDialogoConfirma("O objeto já possui uma locação para o período.");
                    // Restores the DTO's dates, or now when they are unset. Each assignment runs a
                    // setter that clears ExibirSelecionarLocacao again. Here an unset end becomes
                    // now, while ProjetarLocacao uses now plus one day.
                    DataInicialLocacao = LocacaoDto.DataInicialLocacao.Equals(DateTime.MinValue)
                        ? DateTime.Now
                        : LocacaoDto.DataInicialLocacao;
                    DataFinalLocacao = LocacaoDto.DataFinalLocacao.Equals(DateTime.MinValue)
                        ? DateTime.Now
                        : LocacaoDto.DataFinalLocacao;
                    ExibirSelecionarLocacao = false;
                    return;
                }

                // A start at or before now selects status code 2. A future start selects code 1.
                SituacaoLocacao.Posicionar(x => DataInicialLocacao <= DateTime.Now ? x.Codigo.Equals(2) : x.Codigo.Equals(1));

                ExibirSelecionarLocacao = true;
            }
            catch (Exception e)
            {
                // The error is written to the console and rethrown, and the finally block still
                // hides the loader.
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        public string Titulo { get; set; }
        public bool PodeVoltar() => true;
        /// <summary>
        /// Unwinds the right selector, the same step Gravar takes after a successful save.
        /// </summary>
        public void FecharMethod() => _seletorDireito.VoltarTudo();

        public void Load()
        {
        }

        /// <summary>
        /// Resets person, object, client name and focus flags using Null-objects. Dates, service,
        /// price and attachment lists are left as they are, and ProjetarLocacao reassigns them on
        /// the next load.
        /// </summary>
        public void UnLoad()
        {
            Pessoa = new PessoaDtoNull();
            Objeto = new ObjetoDtoNull();
            NomeCliente = string.Empty;
            FocoObjeto = false;
            FocoDisponibilidade = false;
            FocoServico = false;
            FocoPreco = false;
        }

        public ICommand F7Command { get; set; }
        public ICommand F9Command { get; set; }

        public ICommand FecharCommand { get; set; }

        public ICommand CarregarImagemCommand { get; set; }
        public ICommand CarregarArquivoCommand { get; set; }
        public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }
        public ICommand<ArquivoViewModel> RemoverArquivoCommand { get; set; }
        public ICommand AbrirAnexoImagemCommand { get; set; }
        public ICommand AbrirAnexoArquivoCommand { get; set; }
        public ICommand VerificarDisponibilidadeDatasCommand { get; set; }
        public ICommand PesquisarProdutoServicoCommand { get; set; }
        public ICommand PesquisarPessoaCommand { get; set; }
        public ICommand PesquisarObjetoCommand { get; set; }
        public ICommand RemoverObjetoCommand { get; set; }
        public ICommand RemoverPessoaCommand { get; set; }
    }
}
