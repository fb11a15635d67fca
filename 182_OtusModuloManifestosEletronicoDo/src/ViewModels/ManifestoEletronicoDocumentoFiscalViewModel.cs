/*
 * Presents one electronic fiscal document manifest for editing, and writes the edits back.
 * ProjectedAsViewModel copies the DTO into bindable properties and builds the selection lists,
 * placing each list on the DTO's stored value. AtualizarDto later reads those selections back into
 * a manifest DTO. Seal numbers are edited through AdicionarCommand and RemoverCommand, and the
 * Lacres change event keeps TemItens current. ProjectedAsViewModel must run before AtualizarDto or
 * Dispose, because those use the lists it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposEmitenteMDFe;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Forms;
using DadosSistema = Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ManifestoEletronicoDocumentoFiscalViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>, IViewModelPrincipal
    {
        /// <summary>
        /// This constructor creates no commands, so AdicionarCommand and RemoverCommand stay null
        /// when it is used.
        /// </summary>
        public ManifestoEletronicoDocumentoFiscalViewModel()
        {
            
        }

        public ManifestoEletronicoDocumentoFiscalViewModel(ManifestoEletronicoDocumentoFiscalDto dto) :base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        /// <summary>
        /// Keeps the add command disabled while the seal box is empty or whitespace, so blank seals
        /// never reach Lacres.
        /// </summary>
        private bool PodeAdicionar()
        {
            return !string.IsNullOrWhiteSpace(NumeroLacre);
        }

        /// <summary>
        /// Adds the typed seal, clears the box for the next entry, then toggles FocoNoNumeroLacre
        /// after about 100 ms so the view can put focus back on the seal field.
        /// </summary>
        private void Adicionar()
        {
            Lacres.Adicionar(NumeroLacre);
            NumeroLacre = string.Empty;
            // The value is flipped rather than set to true, so it changes on every call and raises
            // a change notification each time.
            DormirAsync(100, a => FocoNoNumeroLacre = !FocoNoNumeroLacre);
        }

        public bool FocoNoNumeroLacre
        {
            get => GetProperty(() => FocoNoNumeroLacre);
            set => SetProperty(() => FocoNoNumeroLacre, value);
        }

        /// <summary>
        /// Only a non-null string argument enables removal; any other command parameter leaves the
        /// command disabled.
        /// </summary>
        private bool PodeRemover(object obj)
        {
            return HelperObject.IsNotNull(obj) && obj is string;
        }

        private void Remover(object obj)
        {
            Lacres.Remover(obj as string);
        }

        public long Numero
        {
            get => GetProperty(() => Numero);
            set => SetProperty(() => Numero, value);
        }

        public Lista<SequenciaMovimentacaoDto> SequenciasNumeracao { get; set; }

        public Lista<TipoEmitenteMDFe> TiposEmitente { get; set; }

        public Lista<KeyValuePair<int, string>> TiposTransportador { get; set; }

        public Lista<UFDto> UFsInicial { get; set; }

        public Lista<UFDto> UFsFinal { get; set; }

        public DateTime DataHoraEmissao
        {
            get => GetProperty(() => DataHoraEmissao);
            set => SetProperty(() => DataHoraEmissao, value);
        }

        public DateTime DataHoraInicioViagem
        {
            get => GetProperty(() => DataHoraInicioViagem);
            set => SetProperty(() => DataHoraInicioViagem, value);
        }

        /// <summary>
        /// The validator passes while automatic calculation is on; otherwise the value must be
        /// above zero.
        /// </summary>
        [CustomValidation(typeof(ManifestoEletronicoDocumentoFiscalViewModel), "VerificarCalculoAutomatico", ErrorMessage = "O campo 'Valor da carga' é obrigatório.")]
        public decimal ValorCarga
        {
            get => GetProperty(() => ValorCarga);
            set => SetProperty(() => ValorCarga, value);
        }

        public Lista<KeyValuePair<string, string>> UnidadesPesoBruto { get; set; }

        [CustomValidation(typeof(ManifestoEletronicoDocumentoFiscalViewModel), "VerificarCalculoAutomatico", ErrorMessage = "O campo 'Total do peso bruto' é obrigatório.")]
        public decimal TotalPesoBruto
        {
            get => GetProperty(() => TotalPesoBruto);
            set => SetProperty(() => TotalPesoBruto, value);
        }

        /// <summary>
        /// Read on every access, so a change to the system setting takes effect at the next
        /// validation.
        /// </summary>
        public static bool CalcularAutomaticamente => DadosSistema.CalcularPesoPrecoAutomaticoMdfe;

        /// <summary>
        /// Example with automatic calculation off: 0 fails, and 0.01 passes. The empty message lets
        /// the attribute's own ErrorMessage be used for the failure.
        /// </summary>
        public static ValidationResult VerificarCalculoAutomatico(object value, ValidationContext context)
        {
            if (CalcularAutomaticamente || ObjectToDecimalConverter.TryConvertToDecimal(value) > 0)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(string.Empty);
        }

        public string NumeroLacre
        {
            get => GetProperty(() => NumeroLacre);
            set => SetProperty(() => NumeroLacre, value);
        }

        public Lista<string> Lacres { get; set; }

        public IFormulario CriarFormulario()
        {
            return new ManifestoEletronicoDocumentoFiscalFormulario(Dto);
        }

        /// <summary>
        /// Copies the DTO into the view model in order: the stored values are read, and each list
        /// is built and then placed on the DTO's value.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Numero = Dto.Numero;
            CriarTiposEmitente();
            CriarSequenciasNumeracao();
            CriarTiposTransportador();
            // CriarUFs is called once per list, so the start and end state lists are separate
            // instances with independent selections.
            UFsInicial = CriarUFs();
            // A UFDtoNull means no start state was recorded, so the list defaults to the logged-in
            // company's state.
            if (HelperObject.Is<UFDtoNull>(Dto.UFInicial))
            {
                UFsInicial.Posicionar(x => x.CodigoIbge.Equals(DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge));
            }
            else
            {
                UFsInicial.Posicionar(x => x.CodigoIbge.Equals(Dto.UFInicial.CodigoIbge));
            }

            UFsFinal = CriarUFs();
            if (HelperObject.Is<UFDtoNull>(Dto.UFFinal))
            {
                UFsFinal.Posicionar(x => x.CodigoIbge.Equals(DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge));
            }
            else
            {
                UFsFinal.Posicionar(x => x.CodigoIbge.Equals(Dto.UFFinal.CodigoIbge));
            }

            DataHoraEmissao = Dto.DataHoraEmissao;
            DataHoraInicioViagem = Dto.DataHoraInicioViagem;
            ValorCarga = Dto.ValorCarga;
            CriarUnidadesPesoBruto();
            TotalPesoBruto = Dto.TotalPesoBruto;
            CriarLacres();
            // Set directly because CriarLacres does not itself assign TemItens.
            TemItens = Dto.LacresMDFe.Any();
        }

        /// <summary>
        /// Writes the current selections into the given DTO. Any object that is not a manifest DTO
        /// is left untouched and the method returns.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var mdfeDto = dto as ManifestoEletronicoDocumentoFiscalDto;

            if (HelperObject.IsNull(mdfeDto))
            {
                return;
            }

            mdfeDto.Numero = Numero;
            mdfeDto.Sequencia = SequenciasNumeracao.ItemSelecionado;
            mdfeDto.TipoEmitente = TiposEmitente.ItemSelecionado.Codigo;
            mdfeDto.TipoTransportador = TiposTransportador.ItemSelecionado.Key;
            mdfeDto.UFInicial = UFsInicial.ItemSelecionado;
            mdfeDto.UFFinal = UFsFinal.ItemSelecionado;
            mdfeDto.DataHoraEmissao = DataHoraEmissao;
            mdfeDto.DataHoraInicioViagem = DataHoraInicioViagem;
            mdfeDto.ValorCarga = ValorCarga;
            mdfeDto.UnidadePesoBruto = UnidadesPesoBruto.ItemSelecionado.Key;
            mdfeDto.TotalPesoBruto = TotalPesoBruto;
            // Built as a new List from Lacres.Itens rather than assigning Lacres.Itens itself.
            mdfeDto.LacresMDFe = new List<string>(Lacres.Itens);
            // Uses the null-object product when the emitter code is not 1 and the transporter is
            // "Nenhum" (key 0). For example, emitter 2 with key 0 gives
            // ProdutoPredominanteDtoNull, while emitter 1 or key 1 to 3 gives a new
            // ProdutoPredominanteDto.
            mdfeDto.ProdutoPredominante = TiposEmitente.ItemSelecionado.Codigo != 1 && TiposTransportador.ItemSelecionado.Key == 0 
                ? (ProdutoPredominanteDto) new ProdutoPredominanteDtoNull() 
                : new ProdutoPredominanteDto();
            
            // The base update runs last and receives the cast reference.
            base.AtualizarDto(ref mdfeDto);
        }

        private void CriarSequenciasNumeracao()
        {
            SequenciasNumeracao = new Lista<SequenciaMovimentacaoDto>();
            SequenciasNumeracao.Adicionar(Dto.SequenciasNumeracao);
            // Matches the stored sequence by Id.
            SequenciasNumeracao.Posicionar(x => x.Id.Equals(Dto.Sequencia.Id));
        }

        private void CriarTiposEmitente()
        {
            TiposEmitente = new Lista<TipoEmitenteMDFe>();
            TiposEmitente.Adicionar(EmitentesMDFe.Dados);
            TiposEmitente.Posicionar(x => x.Codigo.Equals(Dto.TipoEmitente));
        }

        /// <summary>
        /// Keys 0 to 3 are the codes saved in TipoTransportador, and the text is only for display.
        /// Key 0 also drives the product rule in AtualizarDto.
        /// </summary>
        private void CriarTiposTransportador()
        {
            TiposTransportador = new Lista<KeyValuePair<int, string>>();
            TiposTransportador.Adicionar(new KeyValuePair<int, string>(0, "Nenhum"));
            TiposTransportador.Adicionar(new KeyValuePair<int, string>(1, "ETC"));
            TiposTransportador.Adicionar(new KeyValuePair<int, string>(2, "TAC"));
            TiposTransportador.Adicionar(new KeyValuePair<int, string>(3, "CTC"));
            TiposTransportador.Posicionar(x => x.Key.Equals(Dto.TipoTransportador));
        }

        /// <summary>
        /// The string keys "01" and "02" are what is stored in UnidadePesoBruto.
        /// </summary>
        private void CriarUnidadesPesoBruto()
        {
            UnidadesPesoBruto = new Lista<KeyValuePair<string, string>>();
            UnidadesPesoBruto.Adicionar(new KeyValuePair<string, string>("01", "Quilograma (KG)"));
            UnidadesPesoBruto.Adicionar(new KeyValuePair<string, string>("02", "Tonelada (TON)"));
            UnidadesPesoBruto.Posicionar(x => x.Key.Equals(Dto.UnidadePesoBruto));
        }

        /// <summary>
        /// Returns the states ordered by name, with no selection set; the caller sets one.
        /// </summary>
        private Lista<UFDto> CriarUFs()
        {
            var ufs = new Lista<UFDto>();
            ufs.Adicionar(UFValueObjectService.ObterDtos().OrderBy(x => x.Nome));
            return ufs;
        }

        /// <summary>
        /// The handler is attached before the DTO's seals are added, so any AlterouEvent raised
        /// while loading also updates TemItens.
        /// </summary>
        private void CriarLacres()
        {
            Lacres = new Lista<string>();
            Lacres.AlterouEvent += LacresOnAlterouEvent;
            Lacres.Adicionar(Dto.LacresMDFe);
            Lacres.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Recomputes TemItens from the sequence that the event passes.
        /// </summary>
        private void LacresOnAlterouEvent(object sender, IEnumerable<string> lacres)
        {
            TemItens = lacres.Any();
        }

        public string ToTituloFicha()
        {
            return "Manifesto eletrônico de documento fiscal";
        }

        public string ToTituloLista()
        {
            return "Manifestos eletrônicos de documentos fiscais";
        }

        public bool TemItens
        {
            get => GetProperty(() => TemItens);
            set => SetProperty(() => TemItens, value);
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        /// <summary>
        /// Disposes every list built in ProjectedAsViewModel. The seal handler is detached before
        /// Lacres is disposed.
        /// </summary>
        public override void Dispose()
        {
            TiposEmitente.Dispose();
            SequenciasNumeracao.Dispose();
            TiposTransportador.Dispose();
            UFsInicial.Dispose();
            UFsFinal.Dispose();
            UnidadesPesoBruto.Dispose();
            Lacres.AlterouEvent -= LacresOnAlterouEvent;
            Lacres.Dispose();
            base.Dispose();
        }
    }
}
