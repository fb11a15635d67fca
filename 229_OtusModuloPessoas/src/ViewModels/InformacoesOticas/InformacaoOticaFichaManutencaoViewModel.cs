/*
 * Backs the editing form for one person's optical prescription: near and distance measurements for
 * each eye, frame dimensions, the chosen lens and frame products, linked objects, treatments, rim
 * material and shape, and the prescriber. ProjectedAsViewModel copies a loaded DTO into bindable
 * properties, and AtualizarDto writes them back into a DTO that it also keeps as DtoAtualizado.
 * Product searches try a barcode-aware lookup and either apply a single match or open a list view,
 * while the other pickers use selection command parameters whose callbacks fill the properties.
 * Printing, duplication and billing read DtoAtualizado, so they use the last written or loaded
 * state. Billing builds a DAV-OS movement with one item per chosen product, opens its form, and
 * attaches a navigation handler that records the generated number and calls the save callback on
 * return.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Core.Interfaces.ReferenciaInterfaces;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Arquivos;
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Application.Main.Dto.Cadastros.MateriaisAro;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TiposTratamento;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using Otus.Infraestrutura.Classes.InformacaoOtica;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.MateriaisAro;
using Otus.Modulo.Pessoas.ViewModels.TiposTratamento;
using Prism.Regions;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Pessoas.Reports;

namespace Otus.Modulo.Pessoas.ViewModels.InformacoesOticas
{
    /// <summary>
    /// Works over the InformacaoOticaDto given to the base: Dto is the loaded instance, and
    /// DtoAtualizado is the one most recently filled by AtualizarDto.
    /// </summary>
    public class InformacaoOticaFichaManutencaoViewModel : FichaManutencaoDetalheBase<InformacaoOticaDto>
    {
        /// <summary>
        /// Used to open list and DAV-OS views, and to attach and detach
        /// NavigationServiceOnNavigated on its navigation service during billing.
        /// </summary>
        private readonly NavigationBase _navigation;
        /// <summary>
        /// Service channel taken once from DadosSistema.GetService() and used by billing and item
        /// creation; the search, load and material methods call DadosSistema.GetService() again
        /// instead.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Person the prescription belongs to. Its Cliente gates billing, its Id reloads the person
        /// for the movement, and it is passed to both print reports and to every item created.
        /// </summary>
        private readonly PessoaDto _pessoaDto;
        /// <summary>
        /// Receives the DTO to duplicate after its emission date is reset to now.
        /// </summary>
        private readonly Action<InformacaoOticaDto> _duplicar;
        /// <summary>
        /// Invoked after billing when navigation returns to InformacaoOticaFichaView, so that the
        /// DAV-OS number written into the DTOs is saved.
        /// </summary>
        private readonly Action _gravar;

        /// <summary>
        /// Runs only base initialisation. No command, service, navigation, person or callback is
        /// assigned, so every command property stays null and the billing, printing and duplication
        /// paths have none of the fields they read.
        /// </summary>
        public InformacaoOticaFichaManutencaoViewModel(InformacaoOticaDto baseDto) : base(baseDto)
        {
        }

        public InformacaoOticaFichaManutencaoViewModel(InformacaoOticaDto baseDto, NavigationBase navigation, PessoaDto pessoaDto, Action<InformacaoOticaDto> duplicar, Action gravar) : base(baseDto)
        {
            // Loads the frame diagram before anything else; failures are swallowed inside, so
            // construction goes on without the picture.
            CarregarImagemArmacaoOculos();

            _pessoaDto = pessoaDto;
            _navigation = navigation;
            _gravar = gravar;
            _service = DadosSistema.GetService();
            _duplicar = duplicar;


            // The three search commands share PesquisarProduto. The string command parameter picks
            // the slot: text containing "Esquerda" means the left lens, "Direita" the right lens,
            // and anything else the frame.
            PesquisarLenteEsquerdaCommand = new DelegateCommand<object>(PesquisarProduto);
            // Each product remove command is enabled only while the matching product id is
            // non-empty.
            RemoverLenteEsquerdaCommand = new DelegateCommand(RemoverLenteEsquerda, PodeRemoverLenteEsquerda);
            // Copies the distance values into the near fields. The near sphere is computed
            // separately by CalcularEsfericoPertoCommand.
            ReplicarInformacoesLenteCommand = new DelegateCommand(CopiarMedidasLongeParaPerto);
            CalcularEsfericoPertoCommand = new DelegateCommand(CalcularPertoEsferico);
            
            PesquisarLenteDireitaCommand = new DelegateCommand<object>(PesquisarProduto);
            RemoverLenteDireitaCommand = new DelegateCommand(RemoverLenteDireita, PodeRemoverLenteDireita);

            PesquisarArmacaoCommand = new DelegateCommand<object>(PesquisarProduto);
            RemoverArmacaoCommand = new DelegateCommand(RemoverArmacao, PodeRemoverArmacao);

            // AsyncCommand awaits FaturarDav. PodeFaturarDav decides availability from the command
            // parameter, the person's client record and the references in DtoAtualizado.
            FaturarDavCommand = new AsyncCommand<object>(FaturarDav, PodeFaturarDav);
            ImprimirCommand = new DelegateCommand<object>(Imprimir);
            DuplicarCommand = new DelegateCommand<object>(Duplicar);

            RemoverObjetoLenteEsquerdaCommand = new DelegateCommand(RemoverObjetoLenteEsquerda, PodeRemoverObjetoLenteEsquerda);
            RemoverObjetoLenteDireitaCommand = new DelegateCommand(RemoverObjetoLenteDireita, PodeRemoverObjetoLenteDireita);
            RemoverObjetoArmacaoCommand = new DelegateCommand(RemoverObjetoArmacao, PodeRemoverObjetoArmacao);

            // Built once here, so the same parameter and the material view model inside it are
            // reused each time the add-material action runs.
            MaterialAroCommandParameter = CadastrarMaterialAro();
            RemoverFormatoAroCommand = new DelegateCommand(RemoverFormatoAro, PodeRemoverFormatoAro);
            RemoverPrescritorCommand = new DelegateCommand(RemoverPrescritor, PodeRemoverPrescritor);
        }
        
        /// <summary>
        /// Mirror the four measurement sub-objects of the DTO. They are reassigned on load and
        /// again after each AtualizarDto, so they point at the sub-objects built there.
        /// </summary>
        public InformacaoOticaPertoDto InformacaoOticaPertoEsquerda { get => GetProperty(() => InformacaoOticaPertoEsquerda); set => SetProperty(() => InformacaoOticaPertoEsquerda, value); }
        public InformacaoOticaPertoDto InformacaoOticaPertoDireita { get => GetProperty(() => InformacaoOticaPertoDireita); set => SetProperty(() => InformacaoOticaPertoDireita, value); }
        public InformacaoOticaLongeDto InformacaoOticaLongeEsquerda { get => GetProperty(() => InformacaoOticaLongeEsquerda); set => SetProperty(() => InformacaoOticaLongeEsquerda, value); }
        public InformacaoOticaLongeDto InformacaoOticaLongeDireita { get => GetProperty(() => InformacaoOticaLongeDireita); set => SetProperty(() => InformacaoOticaLongeDireita, value); }
        
        /// <summary>
        /// On load, a DTO date equal to DateTime.MinValue is replaced by the current time; the
        /// value is written back to the DTO in AtualizarDto.
        /// </summary>
        public DateTime DataEmissao { get => GetProperty(() => DataEmissao); set => SetProperty(() => DataEmissao, value); }

        /// <summary>
        /// Measurements are held as free text exactly as typed. The only place they are parsed is
        /// the near-sphere calculation, through ParseDecimal.
        /// </summary>
        public string EsfericoPertoEsquerdo { get => GetProperty(() => EsfericoPertoEsquerdo); set => SetProperty(() => EsfericoPertoEsquerdo, value); }
        public string CilindricoPertoEsquerdo { get => GetProperty(() => CilindricoPertoEsquerdo); set => SetProperty(() => CilindricoPertoEsquerdo, value); }
        public string EixoPertoEsquerdo { get => GetProperty(() => EixoPertoEsquerdo); set => SetProperty(() => EixoPertoEsquerdo, value); }
        public string DnpPertoEsquerdo { get => GetProperty(() => DnpPertoEsquerdo); set => SetProperty(() => DnpPertoEsquerdo, value); }
        public string AlturaPertoEsquerdo { get => GetProperty(() => AlturaPertoEsquerdo); set => SetProperty(() => AlturaPertoEsquerdo, value); }
        public string AdicaoPertoEsquerdo { get => GetProperty(() => AdicaoPertoEsquerdo); set => SetProperty(() => AdicaoPertoEsquerdo, value); }
        public string ObservacaoPerto { get => GetProperty(() => ObservacaoPerto); set => SetProperty(() => ObservacaoPerto, value); }

        public string EsfericoLongeEsquerdo { get => GetProperty(() => EsfericoLongeEsquerdo); set => SetProperty(() => EsfericoLongeEsquerdo, value); }
        public string CilindricoLongeEsquerdo { get => GetProperty(() => CilindricoLongeEsquerdo); set => SetProperty(() => CilindricoLongeEsquerdo, value); }
        public string EixoLongeEsquerdo { get => GetProperty(() => EixoLongeEsquerdo); set => SetProperty(() => EixoLongeEsquerdo, value); }
        public string DnpLongeEsquerdo { get => GetProperty(() => DnpLongeEsquerdo); set => SetProperty(() => DnpLongeEsquerdo, value); }
        public string AlturaLongeEsquerdo { get => GetProperty(() => AlturaLongeEsquerdo); set => SetProperty(() => AlturaLongeEsquerdo, value); }
        public string AdicaoLongeEsquerdo { get => GetProperty(() => AdicaoLongeEsquerdo); set => SetProperty(() => AdicaoLongeEsquerdo, value); }
        public string AdicaoLongeDireito { get => GetProperty(() => AdicaoLongeDireito); set => SetProperty(() => AdicaoLongeDireito, value); }
        public string ObservacaoLonge { get => GetProperty(() => ObservacaoLonge); set => SetProperty(() => ObservacaoLonge, value); }

        public string EsfericoLongeDireito { get => GetProperty(() => EsfericoLongeDireito); set => SetProperty(() => EsfericoLongeDireito, value); }
        public string CilindricoLongeDireito { get => GetProperty(() => CilindricoLongeDireito); set => SetProperty(() => CilindricoLongeDireito, value); }
        public string EixoLongeDireito { get => GetProperty(() => EixoLongeDireito); set => SetProperty(() => EixoLongeDireito, value); }
        public string DnpLongeDireito { get => GetProperty(() => DnpLongeDireito); set => SetProperty(() => DnpLongeDireito, value); }
        public string AlturaLongeDireito { get => GetProperty(() => AlturaLongeDireito); set => SetProperty(() => AlturaLongeDireito, value); }

        public string EsfericoPertoDireito { get => GetProperty(() => EsfericoPertoDireito); set => SetProperty(() => EsfericoPertoDireito, value); }
        public string CilindricoPertoDireito { get => GetProperty(() => CilindricoPertoDireito); set => SetProperty(() => CilindricoPertoDireito, value); }
        public string EixoPertoDireito { get => GetProperty(() => EixoPertoDireito); set => SetProperty(() => EixoPertoDireito, value); }
        public string DnpPertoDireito { get => GetProperty(() => DnpPertoDireito); set => SetProperty(() => DnpPertoDireito, value); }
        public string AlturaPertoDireito { get => GetProperty(() => AlturaPertoDireito); set => SetProperty(() => AlturaPertoDireito, value); }
        public string AdicaoPertoDireito { get => GetProperty(() => AdicaoPertoDireito); set => SetProperty(() => AdicaoPertoDireito, value); }

        /// <summary>
        /// Copies cylinder, axis, DNP, height and addition from the distance fields into the near
        /// fields for both eyes. The near sphere is not copied, because CalcularPertoEsferico
        /// derives it from the distance sphere plus the addition.
        /// </summary>
        public void CopiarMedidasLongeParaPerto()
        {
            CilindricoPertoDireito = CilindricoLongeDireito;
            CilindricoPertoEsquerdo = CilindricoLongeEsquerdo;
            EixoPertoDireito = EixoLongeDireito;
            EixoPertoEsquerdo = EixoLongeEsquerdo;
            DnpPertoDireito = DnpLongeDireito;
            DnpPertoEsquerdo = DnpLongeEsquerdo;
            AlturaPertoDireito = AlturaLongeDireito;
            AlturaPertoEsquerdo = AlturaLongeEsquerdo;
            AdicaoPertoDireito = AdicaoLongeDireito;
            AdicaoPertoEsquerdo = AdicaoLongeEsquerdo;
        }

        /// <summary>
        /// Each eye uses its own distance addition, not its near addition, as the amount added to
        /// that eye's distance sphere.
        /// </summary>
        public void CalcularPertoEsferico()
        {
            AtualizarEsfericoDireito(AdicaoLongeDireito);
            AtualizarEsfericoEsquerdo(AdicaoLongeEsquerdo);
        }

        /// <summary>
        /// Near sphere = addition + distance sphere. The sphere text first goes through
        /// HelperString.ApenasNumerosDecimal unless it is null, and both values go through
        /// ParseDecimal, so blank or unparsable text counts as 0. Example: an addition of "2,00"
        /// and a cleaned sphere of "1,25" parse to 2.00 and 1.25, and the sum 3.25 goes to
        /// HelperDecimal.FormatarCampoValor with 2 decimal places before being stored in
        /// EsfericoPertoDireito.
        /// </summary>
        public void AtualizarEsfericoDireito(string adicaoValue)
        {
            
            var adicao = ParseDecimal(adicaoValue);
            var esfera = ParseDecimal(EsfericoLongeDireito == null ? null : HelperString.ApenasNumerosDecimal(EsfericoLongeDireito));
            EsfericoPertoDireito  = HelperDecimal.FormatarCampoValor((adicao + esfera), 2);
        }

        /// <summary>
        /// Same calculation as AtualizarEsfericoDireito, applied to the left eye. With both
        /// addition and sphere empty, the result is the formatted value of 0.
        /// </summary>
        public void AtualizarEsfericoEsquerdo(string adicaoValue)
        {
            var adicao = ParseDecimal(adicaoValue);
            var esfera = ParseDecimal(EsfericoLongeEsquerdo == null ? null : HelperString.ApenasNumerosDecimal(EsfericoLongeEsquerdo));
            EsfericoPertoEsquerdo = HelperDecimal.FormatarCampoValor((adicao + esfera), 2);
        }
        /// <summary>
        /// Returns 0 for null, empty or whitespace text. It also returns 0 when parsing fails,
        /// because TryParse leaves result at its default and its return value is not checked.
        /// </summary>
        private static decimal ParseDecimal(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return decimal.Zero;
            // Commas become dots, so "1,25" and "1.25" both parse as 1.25 under the invariant
            // culture. Text that mixes both separators, such as "1.234,5", becomes "1.234.5",
            // fails to parse and yields 0.
            decimal.TryParse(value.Replace(',', '.'),
                NumberStyles.Any, CultureInfo.InvariantCulture,
                out var result);
            return result;
        }

        public string CaminhoImagem { get => GetProperty(() => CaminhoImagem); set => SetProperty(() => CaminhoImagem, value); }

        //Armação
        public string Vertical { get => GetProperty(() => Vertical); set => SetProperty(() => Vertical, value); }
        public string Ponte { get => GetProperty(() => Ponte); set => SetProperty(() => Ponte, value); }
        public string Horizontal { get => GetProperty(() => Horizontal); set => SetProperty(() => Horizontal, value); }
        public string Diagonal { get => GetProperty(() => Diagonal); set => SetProperty(() => Diagonal, value); }
        public string DistanciaVertice { get => GetProperty(() => DistanciaVertice); set => SetProperty(() => DistanciaVertice, value); }
        public string ObservacaoArmacao { get => GetProperty(() => ObservacaoArmacao); set => SetProperty(() => ObservacaoArmacao, value); }

        //ProdutoServicoEmpresa

        public string DescricaoLenteEsquerda { get => GetProperty(() => DescricaoLenteEsquerda); set => SetProperty(() => DescricaoLenteEsquerda, value); }
        /// <summary>
        /// Holds the id of the chosen product-company record for the left lens, next to its
        /// description. SelecionouLenteEsquerda sets both together, and RemoverLenteEsquerda clears
        /// both together.
        /// </summary>
        public string ProdutoServicoEmpresaLenteEsquerda { get => GetProperty(() => ProdutoServicoEmpresaLenteEsquerda); set => SetProperty(() => ProdutoServicoEmpresaLenteEsquerda, value); }
        
        /// <summary>
        /// Clears to empty strings rather than null. PodeRemoverLenteEsquerda tests IsNullOrEmpty,
        /// so it returns false afterwards.
        /// </summary>
        private void RemoverLenteEsquerda()
        {
            ProdutoServicoEmpresaLenteEsquerda = string.Empty;
            DescricaoLenteEsquerda = string.Empty;
        }

        private bool PodeRemoverLenteEsquerda()
        {
            return !string.IsNullOrEmpty(ProdutoServicoEmpresaLenteEsquerda);
        }

        public string DescricaoLenteDireita { get => GetProperty(() => DescricaoLenteDireita); set => SetProperty(() => DescricaoLenteDireita, value); }
        /// <summary>
        /// Right-lens product id, paired with DescricaoLenteDireita in the same way as the left
        /// lens.
        /// </summary>
        public string ProdutoServicoEmpresaLenteDireita { get => GetProperty(() => ProdutoServicoEmpresaLenteDireita); set => SetProperty(() => ProdutoServicoEmpresaLenteDireita, value); }
        
        private void RemoverLenteDireita()
        {
            ProdutoServicoEmpresaLenteDireita = string.Empty;
            DescricaoLenteDireita = string.Empty;
        }

        private bool PodeRemoverLenteDireita()
        {
            return !string.IsNullOrEmpty(ProdutoServicoEmpresaLenteDireita);
        }


        /// <summary>
        /// Free text copied from the DTO on load and back to it in AtualizarDto; it is not
        /// validated.
        /// </summary>
        public string Laboratorio { get => GetProperty(() => Laboratorio); set => SetProperty(() => Laboratorio, value); }
        public string ArmacaoDescricao { get => GetProperty(() => ArmacaoDescricao); set => SetProperty(() => ArmacaoDescricao, value); }
        /// <summary>
        /// Frame product id. The frame search, remove and billing paths treat it the same way as
        /// the lens ids.
        /// </summary>
        public string ProdutoServicoEmpresaArmacao { get => GetProperty(() => ProdutoServicoEmpresaArmacao); set => SetProperty(() => ProdutoServicoEmpresaArmacao, value); }

        private void RemoverArmacao()
        {
            ProdutoServicoEmpresaArmacao = string.Empty;
            ArmacaoDescricao = string.Empty;
        }

        private bool PodeRemoverArmacao()
        {
            return !string.IsNullOrEmpty(ProdutoServicoEmpresaArmacao);
        }

        //Imagem
        public Imagem Imagem { get => GetProperty(() => Imagem); set => SetProperty(() => Imagem, value); }
        /// <summary>
        /// After ProjectedAsViewModel this is the loaded Dto; after each AtualizarDto it is the DTO
        /// just filled. Printing, duplication, PodeFaturarDav and the billing warning read it, so
        /// edits made after the last write-back are not included.
        /// </summary>
        public InformacaoOticaDto DtoAtualizado { get => GetProperty(() => DtoAtualizado); set => SetProperty(() => DtoAtualizado, value); }

        public string ObjetoLenteEsquerdaDescricao { get => GetProperty(() => ObjetoLenteEsquerdaDescricao); set => SetProperty(() => ObjetoLenteEsquerdaDescricao, value); }
        /// <summary>
        /// Each slot keeps an object id and a description. Billing uses the ids to fetch movement
        /// objects and to link each item to its object.
        /// </summary>
        public string ObjetoLenteEsquerdaReferencia { get => GetProperty(() => ObjetoLenteEsquerdaReferencia); set => SetProperty(() => ObjetoLenteEsquerdaReferencia, value); }

        public string ObjetoLenteDireitaDescricao { get => GetProperty(() => ObjetoLenteDireitaDescricao); set => SetProperty(() => ObjetoLenteDireitaDescricao, value); }
        public string ObjetoLenteDireitaReferencia { get => GetProperty(() => ObjetoLenteDireitaReferencia); set => SetProperty(() => ObjetoLenteDireitaReferencia, value); }

        public string ObjetoArmacaoDescricao { get => GetProperty(() => ObjetoArmacaoDescricao); set => SetProperty(() => ObjetoArmacaoDescricao, value); }
        public string ObjetoArmacaoReferencia { get => GetProperty(() => ObjetoArmacaoReferencia); set => SetProperty(() => ObjetoArmacaoReferencia, value); }

        /// <summary>
        /// async void handler for the three search commands. Every error is caught and shown in a
        /// confirmation dialog, including the validation exceptions that the Selecionou methods
        /// throw on a single match.
        /// </summary>
        private async void PesquisarProduto(object obj)
        {
            try
            {
                string parametro = obj as string;

                // The search term is the current description text of the chosen slot, with null
                // turned into an empty string.
                string informacao = parametro.Contains("Esquerda") ? HelperString.ToStringEmptyWhenNull(DescricaoLenteEsquerda)
                                                                    : parametro.Contains("Direita") ? HelperString.ToStringEmptyWhenNull(DescricaoLenteDireita) // Refente a Lente Direita
                                                                                                    : HelperString.ToStringEmptyWhenNull(ArmacaoDescricao); // Refente a Armacao

                // When the text contains an asterisk, only the part between the first and second
                // asterisk is kept. Example: "2*ABC" searches for "ABC".
                if (informacao.Contains("*"))
                {
                    informacao = HelperString.ToStringEmptyWhenNull(informacao.Split('*')[1]);
                }

                // If the barcode service returns an internal code for the term, that code is
                // searched; otherwise the raw text is used.
                var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);

                // Page 1 with size 2: two results are enough for ProcessarRetornoPesquisa to tell
                // a single match, which it applies directly, from several, which open the list.
                PesquisaDto objetoPesquisa = new PesquisaDto
                {
                    Informacao = new PesquisaProdutoServicoDto { Informacao = HelperObject.IsNotNull(codigoInterno) ? codigoInterno : informacao },
                    Pagina = 1,
                    Tamanho = 2
                };


                // An empty term skips the server and passes an empty list, which sends the user
                // straight to the product list view.
                if (!HelperString.IsNullOrEmpty(informacao))
                {
                    // Only active products are searched. The returned page is filtered down to
                    // ProdutoServicoEmpresaDto entries.
                    var resultado = await DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisa));
                    ProcessarRetornoPesquisa(resultado.Lista.OfType<ProdutoServicoEmpresaDto>(), informacao, parametro);
                }
                else
                {
                    ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao, parametro);
                }
            }
            catch (Exception e)
            {
                // Errors are shown with their message only; the slot keeps whatever it held before
                // the search.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Exactly one match is applied at once. Zero or several matches open
        /// ProdutoServicoListaView with the search text, and the row the user picks is routed
        /// through CallbackSelecaoProdutoServicoCommandParameter.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa, string parametroPesquisa)
        {
            // A null result becomes an empty list so that Count can be read safely.
            List<ProdutoServicoEmpresaDto> resultadoSafe = HelperIEnumerable.ToListEmptyWhenNull(resultado);

            if (resultadoSafe.Count == 1)
            {
                // The three checks are independent ifs, so a parameter naming more than one slot
                // fills each of them with the same record.
                if (parametroPesquisa.Contains("Esquerda"))
                {
                    SelecionouLenteEsquerda(resultadoSafe.FirstOrDefault());
                }
                if (parametroPesquisa.Contains("Direita"))
                {
                    SelecionouLenteDireita(resultadoSafe.FirstOrDefault());
                }
                if (parametroPesquisa.Contains("Armacao"))
                {
                    SelecionouArmacao(resultadoSafe.FirstOrDefault());
                }
            }
            else
            {
                // The callback captures the original search parameter, so the later pick goes to
                // the slot that started the search.
                var param = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>(
                    "ProdutoServicoListaView",
                    dto => CallbackSelecaoProdutoServicoCommandParameter(dto, parametroPesquisa));

                param.AdicionarParametro("InformacaoPesquisa", informacaoPesquisa);

                // The navigation result callback is empty; the chosen record arrives through the
                // parameter's selection callback.
                _navigation.Navegar(param.View, result => { }, param.Parametros);
            }
        }

        /// <summary>
        /// Attached at the end of FaturarDav and detached at the end of this method. A navigation
        /// to ProdutoServicoListaView returns early and leaves the handler attached for the next
        /// navigation.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            if(regionNavigationEventArgs.Uri.ToString() == "ProdutoServicoListaView")
                return;

            // When the target view's parameters carry an object that is exactly a MovimentacaoDto,
            // its number and id are written into both Dto and DtoAtualizado, so either object
            // records the generated DAV-OS.
            if (regionNavigationEventArgs.NavigationContext.Parameters["MovimentacaoDto"] is MovimentacaoDto movimentacaoDto && HelperObject.IsExactlyObject<MovimentacaoDto>(movimentacaoDto))
            {
                
                Dto.NumeroDavOsGerado = movimentacaoDto.Numero.ToString();
                Dto.DavOsGeradoReferencia = HelperString.ToStringEmptyWhenNull(movimentacaoDto.Id);

                DtoAtualizado.NumeroDavOsGerado = movimentacaoDto.Numero.ToString();
                DtoAtualizado.DavOsGeradoReferencia = HelperString.ToStringEmptyWhenNull(movimentacaoDto.Id);
            }

            // The save callback runs only when navigation lands back on InformacaoOticaFichaView,
            // which persists the numbers just written.
            if (regionNavigationEventArgs.Uri.ToString() == "InformacaoOticaFichaView")
            {
                _gravar.Invoke();
            }
            // Detaching here means one completed return from the DAV-OS form triggers one
            // recording and one save.
            _navigation.NavigationService.Navigated -= NavigationServiceOnNavigated;
        }

        /// <summary>
        /// Selection target of the product list. It sends the record to every slot whose name
        /// appears in the search parameter.
        /// </summary>
        protected void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico, string parametroPesquisa)
        {
            if (parametroPesquisa.Contains("Esquerda"))
            {
                SelecionouLenteEsquerda(produtoServico);
            }
            if (parametroPesquisa.Contains("Direita"))
            {
                SelecionouLenteDireita(produtoServico);
            }
            if (parametroPesquisa.Contains("Armacao"))
            {
                SelecionouArmacao(produtoServico);
            }
        }

        /// <summary>
        /// Accepts only records whose ProdutoServico.Produto is exactly a ProdutoDto and that are
        /// sellable. Otherwise it throws with a message for the user and leaves the slot unchanged,
        /// because the id and description are assigned only after both checks pass.
        /// </summary>
        protected void SelecionouLenteEsquerda(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            if (!HelperObject.IsExactlyObject<ProdutoDto>(produtoServicoEmpresa.ProdutoServico.Produto))
            {
                throw new Exception("Selecione um cadastro do tipo 'Produto'.");
            }

            if (!produtoServicoEmpresa.Vendavel)
            {
                throw new Exception("Selecione um produto 'Vendável'!");
            }

            DescricaoLenteEsquerda = produtoServicoEmpresa.ProdutoServico.Descricao;
            ProdutoServicoEmpresaLenteEsquerda = produtoServicoEmpresa.Id;
        }

        /// <summary>
        /// Same checks and assignments as SelecionouLenteEsquerda, applied to the right-lens slot.
        /// </summary>
        protected void SelecionouLenteDireita(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            if (!HelperObject.IsExactlyObject<ProdutoDto>(produtoServicoEmpresa.ProdutoServico.Produto))
            {
                throw new Exception("Selecione um cadastro do tipo 'Produto'.");
            }

            if (!produtoServicoEmpresa.Vendavel)
            {
                throw new Exception("Selecione um produto 'Vendável'!");
            }

            DescricaoLenteDireita = produtoServicoEmpresa.ProdutoServico.Descricao;
            ProdutoServicoEmpresaLenteDireita = produtoServicoEmpresa.Id;
        }

        /// <summary>
        /// Same checks and assignments as SelecionouLenteEsquerda, applied to the frame slot.
        /// </summary>
        protected void SelecionouArmacao(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            if (!HelperObject.IsExactlyObject<ProdutoDto>(produtoServicoEmpresa.ProdutoServico.Produto))
            {
                throw new Exception("Selecione um cadastro do tipo 'Produto'.");
            }

            if (!produtoServicoEmpresa.Vendavel)
            {
                throw new Exception("Selecione um produto 'Vendável'!");
            }

            ArmacaoDescricao = produtoServicoEmpresa.ProdutoServico.Descricao;
            ProdutoServicoEmpresaArmacao = produtoServicoEmpresa.Id;
        }

        /// <summary>
        /// Asks for a print format and prints the patient together with DtoAtualizado. Any failure
        /// goes to the standard exception display.
        /// </summary>
        private void Imprimir(object obj)
        {
            try
            {
                // Key 0 selects the A4 report and key 1 the 80 mm non-fiscal report; the combo box
                // shows the Value text.
                var impressoras = new List<KeyValuePair<int, string>>
                {
                    new (0, "Folha A4"),
                    new (1, "Não fiscal 80mm")
                };

                var impressora = DialogoFactory.MostrarDialogoComboBox(
                    "Formato de impressão", "Imprimir",
                    impressoras, "Value");

                // Keys other than 0 and 1 print nothing.
                switch (impressora.Key)
                {
                    case 0:
                        // A4 output: the report is processed and then shown in a preview dialog.
                        var reportA4 = new PrescricaoOtica(_pessoaDto, DtoAtualizado);
                        reportA4.Processar().ShowPreviewDialog();

                        break;
                    case 1:
                        // Non-fiscal output: the 40-column report takes the configured left margin
                        // and roll-paper setting and is sent straight to the non-fiscal printer
                        // service, without a preview.
                        var reportNaoFiscal = new PrescricaoOtica40Colunas(_pessoaDto, DtoAtualizado, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                        DadosSistema.GetImpressoraNaoFiscalService().Imprimir(reportNaoFiscal);

                        break;
                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// The command parameter must be a view model of this type; anything else does nothing. The
        /// DTO passed on is that view model's DtoAtualizado.
        /// </summary>
        private void Duplicar(object obj)
        {
            InformacaoOticaFichaManutencaoViewModel value = obj as InformacaoOticaFichaManutencaoViewModel;

            if (HelperObject.IsNull(value))
            {
                return;
            }

            InformacaoOticaDto dto = value.DtoAtualizado;

            // InformacaoOticaDto is a reference type, since it is the target of an as cast, so the
            // new date is set on the same object DtoAtualizado holds before it is handed to the
            // callback.
            dto.DataEmissao = DateTime.Now;

            _duplicar.Invoke(dto);
        }

        /// <summary>
        /// Turns the prescription into a DAV-OS movement, with one item per chosen product linked
        /// to its object, and opens the movement's form.
        /// </summary>
        private async Task FaturarDav(object obj)
        {
            // If a DAV-OS number above 0 is already recorded, billing continues only when the user
            // answers Yes.
            if (HelperString.ToLong(DtoAtualizado.NumeroDavOsGerado) > 0 && 
                DialogoFactory.MostrarDialogoSimNao($"Essa prescrição já gerou o DAV-OS: {DtoAtualizado.NumeroDavOsGerado}. Prosseguir?") != MessageBoxResult.Yes)
            {
                return;
            }

            // Product and object references are read from the parameter view model, not from this
            // instance's own properties.
            InformacaoOticaFichaManutencaoViewModel value = obj as InformacaoOticaFichaManutencaoViewModel;

            if (HelperObject.IsNull(value))
            {
                return;
            }

            // Early returns inside this try still reach the finally block that hides the loader.
            // The two returns above the try do not reach it.
            try
            {
                // Starts from a new DavOs movement and lets the server fill it through
                // AtualizarDtoAsync.
                var movimentacaoDto = new MovimentacaoDto(TipoMovimentacao.DavOs);

                MovimentacaoBaseDto dto = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(
                    service => service.AtualizarDtoAsync(movimentacaoDto));

                // The person is reloaded by id through a synchronous channel call. The next step
                // copies the client's payment method from it.
                dto.Pessoa = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(_pessoaDto.Id));

                // Gathers the distinct non-empty object references. Example: if the left lens and
                // the frame share one object id and the right lens has none, a single id remains,
                // so that object is fetched once.
                var objetosReferencia = HelperIEnumerable.ToListEmptyWhenNull(new List<string>
                {
                    value.ObjetoLenteEsquerdaReferencia,
                    value.ObjetoLenteDireitaReferencia,
                    value.ObjetoArmacaoReferencia
                }.Where(x => !HelperString.IsNullOrEmpty(x)).Distinct());

                HelperObject.ToDo<MovimentacaoDto>(dto, x => { x.FormaPagamento = dto.Pessoa.Cliente.FormaPagamento; });

                // Movement objects are fetched for those references through the object service;
                // each item is linked to one of them further down.
                HelperObject.ToDo<MovimentacaoDto>(dto,
                    x => { x.Objetos = _service.Canal<IObjetoModuleService, IEnumerable<MovimentacaoObjetoDto>>(service => service.ObterObjetosParaMovimentacao(objetosReferencia)); });

                // Builds the product list in a fixed order: left lens, right lens, frame. Only
                // slots with a product id are added, each tagged with its object reference and a
                // type label.
                List<ProdutoObjetoPrescricaoOticaDto> produtosAdicionar = new List<ProdutoObjetoPrescricaoOticaDto>();
                if (!HelperString.IsNullOrEmpty(value.ProdutoServicoEmpresaLenteEsquerda))
                {
                    produtosAdicionar.Add(new ProdutoObjetoPrescricaoOticaDto
                    {
                        ProdutoServicoEmpresaReferencia = value.ProdutoServicoEmpresaLenteEsquerda,
                        ObjetoReferencia = value.ObjetoLenteEsquerdaReferencia,
                        TipoProduto = "Lente esquerda",
                    });
                }
                if (!HelperString.IsNullOrEmpty(value.ProdutoServicoEmpresaLenteDireita))
                {
                    produtosAdicionar.Add(new ProdutoObjetoPrescricaoOticaDto
                    {
                        ProdutoServicoEmpresaReferencia = value.ProdutoServicoEmpresaLenteDireita,
                        ObjetoReferencia = value.ObjetoLenteDireitaReferencia,
                        TipoProduto = "Lente direita",
                    });
                }
                if (!HelperString.IsNullOrEmpty(value.ProdutoServicoEmpresaArmacao))
                {
                    produtosAdicionar.Add(new ProdutoObjetoPrescricaoOticaDto
                    {
                        ProdutoServicoEmpresaReferencia = value.ProdutoServicoEmpresaArmacao,
                        ObjetoReferencia = value.ObjetoArmacaoReferencia,
                        TipoProduto = "Armacao",
                    });
                }

                var itensDto = new List<ItemDto>();
                // Each product is fetched by id and turned into a server-created item, numbered by
                // its position in the item list.
                foreach (var produto in produtosAdicionar)
                {

                    var produtoServicoEmpresaEncontrado = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(
                        service => service.ObterProdutoServicoEmpresaPorId(new[] { produto.ProdutoServicoEmpresaReferencia }));

                    // Only the first record returned for the id is used.
                    var itemDto = CriarItemDto(produtoServicoEmpresaEncontrado.FirstOrDefault());

                    // A null-object item ends billing at once: no items are stored, nothing is
                    // navigated to, and no handler is attached.
                    if (HelperObject.Is<ItemDtoNull>(itemDto))
                    {
                        return;
                    }

                    // Example: with no left lens, the right lens becomes item 1 and the frame item
                    // 2.
                    itemDto.Numero = itensDto.Count + 1;

                    // Links the item to the movement object whose Objeto.Id equals the product's
                    // object reference. With no match, the link stays null.
                    itemDto.MovimentacaoObjeto = HelperObject.To<MovimentacaoDto>(dto).Objetos?.FirstOrDefault(x => x.Objeto.Id.Equals(produto.ObjetoReferencia));

                    itensDto.Add(itemDto);
                }

                // The item list replaces the movement's items only after every product has
                // produced an item.
                HelperObject.ToDo<MovimentacaoDto>(dto, x => { x.Itens = itensDto; });

                // When the configuration requires an open shift for financial movements and none
                // is open, billing stops silently after all the items have been built.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                {
                    return;
                }

                // Opens the DAV-OS add form with the prepared movement passed as the
                // MovimentacaoDto parameter; the completion callback does nothing.
                _navigation.Navegar(
                    "DavOsFichaAdicionarView",
                    (navigationResult) =>
                    {

                    },
                    new NavigationParameters
                    {
                        { "MovimentacaoDto", dto }
                    });
                
                _navigation.Resolucao.Reset();

                // The handler is attached after navigating. It records the movement number and
                // saves once navigation returns to the prescription form.
                _navigation.NavigationService.Navigated += NavigationServiceOnNavigated;
            }
            catch (Exception e)
            {
                // An exception whose message mentions converting MovimentacaoObjeto to null is
                // reported as a prescription item with no object. Every other error goes to the
                // standard exception display.
                if (e.Message.Contains("MovimentacaoObjeto()' to null"))
                {
                    DialogoFactory.MostrarDialogoConfirma("Prescrição possui item sem objeto informado.");
                }
                else
                {
                    HelperException.ShowLastException(e);
                }
            }
            finally
            {
                // Hides the processing loader on every path that entered the try block.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Builds a one-unit sale item at the record's current sale price, using its stock, special
        /// condition and discount limit, and has the server create it.
        /// </summary>
        private ItemDto CriarItemDto(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            // The logged-in company is reloaded by id on every call, which means once per product
            // being billed.
            var empresaLogada = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            var item = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = produtoServicoEmpresa.Id,
                PrecoUnitarioInformado = produtoServicoEmpresa.Preco.PrecoVendaVigente,
                QuantidadeInformada = 1,
                Estoque = new EstoqueDto { Id = produtoServicoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = 1 },
                CondicaoEspecial = produtoServicoEmpresa.CondicaoEspecial,
                LimiteDesconto = produtoServicoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = true,
                PessoaMovimentacao = _pessoaDto,
                EmpresaMovimentacao = empresaLogada,
                QuantidadeVendidaMovimentacao = 1,
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.VendaFinalizada
            };

            // Blocks on .Result until the server task finishes, so this method stays synchronous
            // inside the loop of FaturarDav.
            return _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(item)).Result;
        }

        /// <summary>
        /// True only when a parameter is given, the person has an exact ClienteDto, and
        /// DtoAtualizado holds at least one product reference and at least one object reference.
        /// Example: a frame product with only a left-lens object enables billing. Selections made
        /// after the last AtualizarDto do not count.
        /// </summary>
        private bool PodeFaturarDav(object item)
        {
            return HelperObject.IsNotNull(item) && HelperObject.IsExactlyObject<ClienteDto>(_pessoaDto.Cliente) && 
                   (!(HelperString.IsNullOrEmpty(DtoAtualizado.ProdutoServicoEmpresaReferenciaLenteEsquerda) &&
                      HelperString.IsNullOrEmpty(DtoAtualizado.ProdutoServicoEmpresaReferenciaLenteDireita) &&
                      HelperString.IsNullOrEmpty(DtoAtualizado.ProdutoServicoEmpresaReferenciaArmacao)) &&
                    !(HelperString.IsNullOrEmpty(DtoAtualizado.ObjetoLenteEsquerdaReferencia) &&
                       HelperString.IsNullOrEmpty(DtoAtualizado.ObjetoLenteDireitaReferencia) &&
                       HelperString.IsNullOrEmpty(DtoAtualizado.ObjetoArmacaoReferencia)));
        }

        /// <summary>
        /// A new parameter is created on each read. Picking an object for the left lens also fills
        /// the right-lens and frame slots that are still empty, so one pick can cover all three.
        /// </summary>
        public ISelecaoCommandParameter ObjetoLenteEsquerdaCommandParameter => new SelecaoCommandParameter<ObjetoDto>("ObjetoListaView", objeto =>
        {
            ObjetoLenteEsquerdaReferencia = objeto.Id;
            ObjetoLenteEsquerdaDescricao = objeto.Descricao;

            if (HelperString.IsNullOrEmpty(ObjetoLenteDireitaReferencia))
            {
                PreencherObjetoLenteDireita(objeto);
            }
            if (HelperString.IsNullOrEmpty(ObjetoArmacaoReferencia))
            {
                PreencherObjetoArmacao(objeto);
            }
        });

        /// <summary>
        /// A right-lens pick always overwrites the right-lens slot and fills only the left and
        /// frame slots that are still empty.
        /// </summary>
        public ISelecaoCommandParameter ObjetoLenteDireitaCommandParameter => new SelecaoCommandParameter<ObjetoDto>("ObjetoListaView", objeto =>
        {
            PreencherObjetoLenteDireita(objeto);
            if (HelperString.IsNullOrEmpty(ObjetoLenteEsquerdaReferencia))
            {
                PreencherObjetoLenteEsquerda(objeto);
            }
            if (HelperString.IsNullOrEmpty(ObjetoArmacaoReferencia))
            {
                PreencherObjetoArmacao(objeto);
            }
        });

        /// <summary>
        /// A frame pick always overwrites the frame slot and fills only the lens slots that are
        /// still empty.
        /// </summary>
        public ISelecaoCommandParameter ObjetoArmacaoCommandParameter => new SelecaoCommandParameter<ObjetoDto>("ObjetoListaView", objeto =>
        {
            PreencherObjetoArmacao(objeto);
            if (HelperString.IsNullOrEmpty(ObjetoLenteEsquerdaReferencia))
            {
                PreencherObjetoLenteEsquerda(objeto);
            }
            if (HelperString.IsNullOrEmpty(ObjetoLenteDireitaReferencia))
            {
                PreencherObjetoLenteDireita(objeto);
            }
        });

        /// <summary>
        /// Sets the slot's id and description together. The remove guards test the description, so
        /// both must stay in step.
        /// </summary>
        public void PreencherObjetoLenteEsquerda(ObjetoDto objeto)
        {
            ObjetoLenteEsquerdaReferencia = objeto.Id;
            ObjetoLenteEsquerdaDescricao = objeto.Descricao;
        }

        public void PreencherObjetoLenteDireita(ObjetoDto objeto)
        {
            ObjetoLenteDireitaReferencia = objeto.Id;
            ObjetoLenteDireitaDescricao = objeto.Descricao;
        }

        public void PreencherObjetoArmacao(ObjetoDto objeto)
        {
            ObjetoArmacaoReferencia = objeto.Id;
            ObjetoArmacaoDescricao = objeto.Descricao;
        }

        /// <summary>
        /// Clears to empty strings. PodeRemoverObjetoLenteEsquerda checks the description, while
        /// the product guards check the id.
        /// </summary>
        private void RemoverObjetoLenteEsquerda()
        {
            ObjetoLenteEsquerdaReferencia = string.Empty;
            ObjetoLenteEsquerdaDescricao = string.Empty;
        }

        private bool PodeRemoverObjetoLenteEsquerda()
        {
            return !string.IsNullOrEmpty(ObjetoLenteEsquerdaDescricao);
        }

        private void RemoverObjetoLenteDireita()
        {
            ObjetoLenteDireitaReferencia = string.Empty;
            ObjetoLenteDireitaDescricao = string.Empty;
        }

        private bool PodeRemoverObjetoLenteDireita()
        {
            return !string.IsNullOrEmpty(ObjetoLenteDireitaDescricao);
        }

        private void RemoverObjetoArmacao()
        {
            ObjetoArmacaoReferencia = string.Empty;
            ObjetoArmacaoDescricao = string.Empty;
        }

        private bool PodeRemoverObjetoArmacao()
        {
            return !string.IsNullOrEmpty(ObjetoArmacaoDescricao);
        }

        /// <summary>
        /// Appends the picked treatments to TiposTratamento, joined by "/". Existing text is first
        /// trimmed at the end and given one trailing space. Example: "AR  " plus picks Blue and UV
        /// becomes "AR Blue/UV"; an empty pick leaves "AR ".
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<TipoTratamentoDto>> TipoTratamentoCommandParameter => new("TipoTratamentoListaView",
                                               observacao =>
                                               {
                                                   if (!string.IsNullOrEmpty(TiposTratamento))
                                                   {
                                                       TiposTratamento = TiposTratamento.TrimEnd() + " ";
                                                   }

                                                   TiposTratamento += string.Join("/", observacao.Select(x => x.Descricao));
                                               });

        public string TiposTratamento { get => GetProperty(() => TiposTratamento); set => SetProperty(() => TiposTratamento, value); }

        /// <summary>
        /// The add-material view receives a MaterialAroViewModel created through Activator over a
        /// fresh empty MaterialAroDto. The material it returns flows into SetarMaterialAro.
        /// </summary>
        private SelecaoCommandParameter<MaterialAroDto> CadastrarMaterialAro()
        {
            var materialAroDto = new MaterialAroDto();

            var param = new SelecaoCommandParameter<MaterialAroDto>("MaterialAroFichaAdicionarView",
                SetarMaterialAro);

            param.AdicionarParametro("MaterialAroViewModel",
                Activator.CreateInstance(typeof(MaterialAroViewModel), materialAroDto) as IViewModelPrincipal);

            return param;
        }

        private void SetarMaterialAro(MaterialAroDto materialAroDto)
        {
            // Duplicates are judged by description only, so a returned material whose description
            // is already listed is not added again.
            if (MateriaisAro.All(x => x.Descricao != materialAroDto.Descricao))
            {
                MateriaisAro.Add(materialAroDto);
            }

            PosicionarMaterialAro(materialAroDto);
        }

        /// <summary>
        /// A MaterialAroDtoNull selects the first material, or null on an empty list. Any other
        /// value selects the entry with the same Id, or null when none matches. MateriaisAro must
        /// already be loaded, which ProjectedAsViewModel ensures by calling PreencherMaterialAro
        /// first.
        /// </summary>
        private void PosicionarMaterialAro(EntityBaseDto materialAroDto)
        {
            MaterialAro = HelperObject.Is<MaterialAroDtoNull>(materialAroDto)
                ? MateriaisAro.FirstOrDefault()
                : MateriaisAro.FirstOrDefault(x => x.Id.Equals(materialAroDto.Id));
        }

        public MaterialAroDto MaterialAro { get => GetProperty(() => MaterialAro); set => SetProperty(() => MaterialAro, value); }

        public ObservableCollection<MaterialAroDto> MateriaisAro { get => GetProperty(() => MateriaisAro); set => SetProperty(() => MateriaisAro, value); }

        public SelecaoCommandParameter<MaterialAroDto> MaterialAroCommandParameter { get; protected set; }

        /// <summary>
        /// A new parameter is created on each read, and the picked shape replaces FormatoAro.
        /// </summary>
        public SelecaoCommandParameter<FormatoAroDto> FormatoAroCommandParameter => new("FormatoAroListaView", formatoAro => { FormatoAro = formatoAro; });

        public FormatoAroDto FormatoAro { get => GetProperty(() => FormatoAro); set => SetProperty(() => FormatoAro, value); }

        /// <summary>
        /// Uses the null-object type instead of null, so PodeRemoverFormatoAro, which requires an
        /// exact FormatoAroDto, becomes false.
        /// </summary>
        private void RemoverFormatoAro()
        {
            FormatoAro = new FormatoAroDtoNull();
        }

        private bool PodeRemoverFormatoAro()
        {
            return HelperObject.IsExactlyObject<FormatoAroDto>(FormatoAro);
        }

        /// <summary>
        /// The pick passes ValidacaoPrescritor before Prescritor is set.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PrescritorCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoa =>
        {
            Prescritor = pessoa;
        }, ValidacaoPrescritor);

        /// <summary>
        /// Accepts a person only when Fisica.Prescritor is not a PrescritorDtoNull. The message and
        /// the person type are passed along with the rule.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoPrescritor => new(pessoaDto => HelperObject.IsNot<PrescritorDtoNull>(pessoaDto.Fisica.Prescritor), "Selecione uma pessoa do tipo 'Prescritor'!", TipoPessoaCadastro.Prescritor);

        public ICommand PesquisarPrescritorCommand => new DelegateCommand<ICommand>(PesquisarPrescritor);

        /// <summary>
        /// Searches by the current prescriber's name, or null when there is none. It passes a
        /// setter for Prescritor, a callback that runs the given navigation command with whatever
        /// parameter PesquisaPessoa supplies, and the same validation used by the picker.
        /// </summary>
        private async void PesquisarPrescritor(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(Prescritor == null ? null : HelperString.ToStringEmptyWhenNull(Prescritor.Nome), TipoPessoaCadastro.Prescritor, (pessoa) =>
            {
                Prescritor = pessoa;
            }, (parametro) =>
            {
                navegarCommand.Execute(parametro);
            }, true, ValidacaoPrescritor);
        }

        public PessoaDto Prescritor { get => GetProperty(() => Prescritor); set => SetProperty(() => Prescritor, value); }

        private void RemoverPrescritor()
        {
            // Uses the null-object type, so PodeRemoverPrescritor, which requires an exact
            // PessoaDto, becomes false; AtualizarDto then writes the Id of that object.
            Prescritor = new PessoaDtoNull();
        }

        private bool PodeRemoverPrescritor()
        {
            return HelperObject.IsExactlyObject<PessoaDto>(Prescritor);
        }

        /// <summary>
        /// Copied from and back to the DTO's NumeroDavOsGerado. NavigationServiceOnNavigated writes
        /// the DTOs directly, not this property.
        /// </summary>
        public string NumeroDavOs { get => GetProperty(() => NumeroDavOs); set => SetProperty(() => NumeroDavOs, value); }

        /// <summary>
        /// Plain property with no change notification, carried over from the DTO on load and back
        /// to it in AtualizarDto.
        /// </summary>
        public string DavOsGeradoReferencia { get; set; }

        /// <summary>
        /// Loads the DTO into the view model. The material list is fetched before MaterialAro is
        /// positioned, and DtoAtualizado is set to Dto so that printing, duplication and billing
        /// work before any write-back.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PreencherMaterialAro();

            PosicionarMaterialAro(Dto.MaterialAro);

            DtoAtualizado = Dto;

            InformacaoOticaPertoDireita = Dto.InformacaoOticaPertoDireito;
            InformacaoOticaPertoEsquerda = Dto.InformacaoOticaPertoEsquerdo;

            InformacaoOticaLongeDireita = Dto.InformacaoOticaLongeDireito;
            InformacaoOticaLongeEsquerda = Dto.InformacaoOticaLongeEsquerdo;

            // A DTO that never had an emission date shows the current time.
            DataEmissao = Dto.DataEmissao.Equals(DateTime.MinValue) ? DateTime.Now : Dto.DataEmissao;

            ObservacaoPerto = Dto.ObservacaoPerto;

            ObservacaoLonge = Dto.ObservacaoLonge;

            EsfericoPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Esferico;
            CilindricoPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Cilindrico;
            EixoPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Eixo;
            DnpPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Dnp;
            AlturaPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Altura;
            AdicaoPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Adicao;

            EsfericoPertoDireito = Dto.InformacaoOticaPertoDireito.Esferico;
            CilindricoPertoDireito = Dto.InformacaoOticaPertoDireito.Cilindrico;
            EixoPertoDireito = Dto.InformacaoOticaPertoDireito.Eixo;
            DnpPertoDireito = Dto.InformacaoOticaPertoDireito.Dnp;
            AlturaPertoDireito = Dto.InformacaoOticaPertoDireito.Altura;
            AdicaoPertoDireito = Dto.InformacaoOticaPertoDireito.Adicao;
            
            EsfericoLongeEsquerdo = Dto.InformacaoOticaLongeEsquerdo.Esferico;
            CilindricoLongeEsquerdo = Dto.InformacaoOticaLongeEsquerdo.Cilindrico;
            EixoLongeEsquerdo = Dto.InformacaoOticaLongeEsquerdo.Eixo;
            DnpLongeEsquerdo = Dto.InformacaoOticaLongeEsquerdo.Dnp;
            AlturaLongeEsquerdo = Dto.InformacaoOticaLongeEsquerdo.Altura;
            AdicaoLongeEsquerdo = Dto.InformacaoOticaLongeEsquerdo.Adicao;

            EsfericoLongeDireito = Dto.InformacaoOticaLongeDireito.Esferico;
            CilindricoLongeDireito = Dto.InformacaoOticaLongeDireito.Cilindrico;
            EixoLongeDireito = Dto.InformacaoOticaLongeDireito.Eixo;
            DnpLongeDireito = Dto.InformacaoOticaLongeDireito.Dnp;
            AlturaLongeDireito = Dto.InformacaoOticaLongeDireito.Altura;
            AdicaoLongeDireito = Dto.InformacaoOticaLongeDireito.Adicao;

            EsfericoPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Esferico;
            CilindricoPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Cilindrico;
            EixoPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Eixo;
            DnpPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Dnp;
            AlturaPertoEsquerdo = Dto.InformacaoOticaPertoEsquerdo.Altura;

            EsfericoPertoDireito = Dto.InformacaoOticaPertoDireito.Esferico;
            CilindricoPertoDireito = Dto.InformacaoOticaPertoDireito.Cilindrico;
            EixoPertoDireito = Dto.InformacaoOticaPertoDireito.Eixo;
            DnpPertoDireito = Dto.InformacaoOticaPertoDireito.Dnp;
            AlturaPertoDireito = Dto.InformacaoOticaPertoDireito.Altura;

            Vertical = Dto.Armacao.Vertical;
            Ponte = Dto.Armacao.Ponte;
            Horizontal = Dto.Armacao.Horizontal;
            Diagonal = Dto.Armacao.Diagonal;
            DistanciaVertice = Dto.Armacao.DistanciaVertice;
            ObservacaoArmacao = Dto.Armacao.Observacao;

            DescricaoLenteEsquerda = Dto.DescricaoLenteEsquerda;
            DescricaoLenteDireita = Dto.DescricaoLenteDireita;
            Laboratorio = Dto.Laboratorio;
            ArmacaoDescricao = Dto.ArmacaoDescricao;

            ProdutoServicoEmpresaLenteEsquerda = Dto.ProdutoServicoEmpresaReferenciaLenteEsquerda;
            ProdutoServicoEmpresaLenteDireita = Dto.ProdutoServicoEmpresaReferenciaLenteDireita;
            ProdutoServicoEmpresaArmacao = Dto.ProdutoServicoEmpresaReferenciaArmacao;
            ObjetoLenteEsquerdaDescricao = Dto.ObjetoLenteEsquerdaDescricao;
            ObjetoLenteEsquerdaReferencia = Dto.ObjetoLenteEsquerdaReferencia;
            ObjetoLenteDireitaDescricao = Dto.ObjetoLenteDireitaDescricao;
            ObjetoLenteDireitaReferencia = Dto.ObjetoLenteDireitaReferencia;
            ObjetoArmacaoDescricao = Dto.ObjetoArmacaoDescricao;
            ObjetoArmacaoReferencia = Dto.ObjetoArmacaoReferencia;

            NumeroDavOs = Dto.NumeroDavOsGerado;
            DavOsGeradoReferencia = Dto.DavOsGeradoReferencia;

            TiposTratamento = Dto.TiposTratamento;

            FormatoAro = Dto.FormatoAro;

            // The prescriber is fetched from the server only when a reference is set; otherwise
            // Prescritor keeps its current value.
            if (!HelperString.IsNullOrEmpty(Dto.PrescritorReferencia))
            {
                Prescritor = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(Dto.PrescritorReferencia));
            }
        }

        /// <summary>
        /// Replaces the collection with a new one built from the server list on every load.
        /// </summary>
        private void PreencherMaterialAro()
        {
            var materiaisAro = DadosSistema.GetService().Canal<IMaterialAroModuleService, IEnumerable<MaterialAroDto>>(
                service => service.ObterMateriaisAro());

            MateriaisAro = new ObservableCollection<MaterialAroDto>(materiaisAro);
        }

        /// <summary>
        /// Writes the edited values into the given DTO and ignores anything that is not an
        /// InformacaoOticaDto. DtoAtualizado is pointed at that object first, so it ends up holding
        /// exactly what was written.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            InformacaoOticaDto informacaoOtica = dto as InformacaoOticaDto;

            if (HelperObject.IsNull(informacaoOtica))
            {
                return;
            }

            DtoAtualizado = informacaoOtica;

            informacaoOtica.DataEmissao = DataEmissao;

            // New sub-objects are built on every call instead of editing the existing ones. The
            // four mirror properties are pointed at them further down.
            informacaoOtica.InformacaoOticaPertoEsquerdo = new InformacaoOticaPertoDto
            {
                Esferico = EsfericoPertoEsquerdo,
                Cilindrico = CilindricoPertoEsquerdo,
                Eixo = EixoPertoEsquerdo,
                Dnp = DnpPertoEsquerdo,
                Altura = AlturaPertoEsquerdo,
                Adicao = AdicaoPertoEsquerdo
            };

            informacaoOtica.InformacaoOticaPertoDireito = new InformacaoOticaPertoDto
            {
                Esferico = EsfericoPertoDireito,
                Cilindrico = CilindricoPertoDireito,
                Eixo = EixoPertoDireito,
                Dnp = DnpPertoDireito,
                Altura = AlturaPertoDireito,
                Adicao = AdicaoPertoDireito
            };

            informacaoOtica.InformacaoOticaLongeEsquerdo = new InformacaoOticaLongeDto
            {
                Esferico = EsfericoLongeEsquerdo,
                Cilindrico = CilindricoLongeEsquerdo,
                Eixo = EixoLongeEsquerdo,
                Dnp = DnpLongeEsquerdo,
                Altura = AlturaLongeEsquerdo,
                Adicao = AdicaoLongeEsquerdo
            };

            informacaoOtica.InformacaoOticaLongeDireito = new InformacaoOticaLongeDto
            {
                Esferico = EsfericoLongeDireito,
                Cilindrico = CilindricoLongeDireito,
                Eixo = EixoLongeDireito,
                Dnp = DnpLongeDireito,
                Altura = AlturaLongeDireito,
                Adicao = AdicaoLongeDireito
            };


            informacaoOtica.Armacao = new ArmacaoOticaDto
            {
                Vertical = this.Vertical,
                Ponte = this.Ponte,
                Horizontal = this.Horizontal,
                Diagonal = this.Diagonal,
                DistanciaVertice = this.DistanciaVertice,
                Observacao = ObservacaoArmacao
            };

            informacaoOtica.ObservacaoPerto = this.ObservacaoPerto;
            informacaoOtica.ObservacaoLonge = this.ObservacaoLonge;
            informacaoOtica.DescricaoLenteEsquerda = this.DescricaoLenteEsquerda;
            informacaoOtica.ProdutoServicoEmpresaReferenciaLenteEsquerda = this.ProdutoServicoEmpresaLenteEsquerda;

            informacaoOtica.DescricaoLenteDireita = this.DescricaoLenteDireita;
            informacaoOtica.ProdutoServicoEmpresaReferenciaLenteDireita = this.ProdutoServicoEmpresaLenteDireita;

            informacaoOtica.ArmacaoDescricao = this.ArmacaoDescricao;
            informacaoOtica.ProdutoServicoEmpresaReferenciaArmacao = this.ProdutoServicoEmpresaArmacao;

            informacaoOtica.Laboratorio = this.Laboratorio;

            informacaoOtica.ObjetoLenteEsquerdaDescricao = this.ObjetoLenteEsquerdaDescricao;
            informacaoOtica.ObjetoLenteEsquerdaReferencia = this.ObjetoLenteEsquerdaReferencia;

            informacaoOtica.ObjetoLenteDireitaDescricao = this.ObjetoLenteDireitaDescricao;
            informacaoOtica.ObjetoLenteDireitaReferencia = this.ObjetoLenteDireitaReferencia;

            informacaoOtica.ObjetoArmacaoDescricao = this.ObjetoArmacaoDescricao;
            informacaoOtica.ObjetoArmacaoReferencia = this.ObjetoArmacaoReferencia;

            // Null-safe defaults: treatments become empty text, missing material and shape become
            // their null-object types, and an absent prescriber gives an empty reference.
            informacaoOtica.TiposTratamento = HelperString.ToStringEmptyWhenNull(this.TiposTratamento);

            informacaoOtica.MaterialAro = this.MaterialAro ?? new MaterialAroDtoNull();

            informacaoOtica.FormatoAro = this.FormatoAro ?? new FormatoAroDtoNull();

            informacaoOtica.PrescritorReferencia = HelperObject.ToStringOrEmpty(Prescritor?.Id) ?? string.Empty;

            // Re-points the mirror properties at the sub-objects just built, so bindings see the
            // written state.
            InformacaoOticaPertoDireita = informacaoOtica.InformacaoOticaPertoDireito;
            InformacaoOticaPertoEsquerda = informacaoOtica.InformacaoOticaPertoEsquerdo;
            InformacaoOticaLongeDireita = informacaoOtica.InformacaoOticaLongeDireito;
            InformacaoOticaLongeEsquerda = informacaoOtica.InformacaoOticaLongeEsquerdo;

            // The DAV-OS number and reference are carried back from the view model. Values that
            // NavigationServiceOnNavigated placed only in the DTOs are therefore replaced by
            // whatever these properties hold.
            informacaoOtica.NumeroDavOsGerado = NumeroDavOs;
            informacaoOtica.DavOsGeradoReferencia = DavOsGeradoReferencia;

            // Base handling runs last, after every field has been set.
            base.AtualizarDto(ref informacaoOtica);
        }

        /// <summary>
        /// Plain property with no change notification; only the constructor path assigns it.
        /// </summary>
        public ImageSource ImagemArmacao { get; set; }
        /// <summary>
        /// Sets an empty BitmapImage first, then loads Images/armacaoOculos.png from the
        /// application base directory. If loading throws, the exception is swallowed and the empty
        /// image remains.
        /// </summary>
        private void CarregarImagemArmacaoOculos()
        {
            try
            {
                this.ImagemArmacao = new BitmapImage();
                var imagem = new BitmapImage();
                imagem.BeginInit();
                imagem.UriSource = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "armacaoOculos.png"),
                    UriKind.Absolute);
                imagem.EndInit();
                this.ImagemArmacao = imagem;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// All command properties are assigned only in the five-argument constructor.
        /// </summary>
        public ICommand PesquisarLenteEsquerdaCommand { get; set; }
        public ICommand RemoverLenteEsquerdaCommand { get; set; }

        public ICommand PesquisarLenteDireitaCommand { get; set; }
        public ICommand RemoverLenteDireitaCommand { get; set; }

        public ICommand PesquisarArmacaoCommand { get; set; }
        public ICommand RemoverArmacaoCommand { get; set; }

        public ICommand FaturarDavCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand DuplicarCommand { get; set; }

        public ICommand RemoverObjetoLenteEsquerdaCommand { get; set; }
        public ICommand RemoverObjetoLenteDireitaCommand { get; set; }
        public ICommand RemoverObjetoArmacaoCommand { get; set; }

        public ICommand RemoverFormatoAroCommand { get; set; }

        public ICommand RemoverPrescritorCommand { get; set; }

        public ICommand ReplicarInformacoesLenteCommand { get; set; }

        public ICommand CalcularEsfericoPertoCommand { get; set; }
        /// <summary>
        /// Disposes the base first, then clears the material list and releases it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
                
            MateriaisAro?.Clear();
            MateriaisAro = null;
        }
    }
}
