/*
 * Edits one unloading entry of an electronic manifest: a municipality plus a list of fiscal
 * documents (NF-e or CT-e), each carrying the transport units staged at the moment it is added.
 * Data is built bottom-up. Typed seals go into staging lists, cargo units take a copy of their
 * seals, transport units take a copy of their seals and cargo units, and each fiscal document
 * takes a copy of the staged transport units. After each copy the staging lists and input fields
 * are reset. ProjectedAsViewModel must run before any command, AtualizarDto or Dispose, because it
 * creates every Lista and attaches the AlterouEvent handlers that keep the Tem* flags in step with
 * list contents.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    /// <summary>
    /// Detail form over a DescarregamentoDto; its overall validity depends only on documents having
    /// been added, while the municipality is enforced separately through the Required attribute on
    /// MunicipioNome.
    /// </summary>
    public class DescarregamentoFichaViewModel : FichaManutencaoDetalheBase<DescarregamentoDto>
    {
        /// <summary>
        /// Each add action is paired with a parameterless guard that checks an input field. Each
        /// remove command receives the clicked row as an object, and its guard accepts only the
        /// matching type.
        /// </summary>
        public DescarregamentoFichaViewModel(DescarregamentoDto baseDto) : base(baseDto)
        {
            AdicionarLacreUnidadeTransporteCommand = new DelegateCommand(AdicionarLacreUnidadeTransporte, PodeAdicionarLacreUnidadeTransporte);
            RemoverLacreUnidadeTransporteCommand = new DelegateCommand<object>(RemoverLacreUnidadeTransporte, PodeRemoverLacreUnidadeTransporte);
            AdicionarLacreUnidadeCargaCommand = new DelegateCommand(AdicionarLacreUnidadeCarga, PodeAdicionarLacreUnidadeCarga);
            RemoverLacreUnidadeCargaCommand = new DelegateCommand<object>(RemoverLacreUnidadeCarga, PodeRemoverLacreUnidadeCarga);
            AdicionarUnidadeCargaCommand = new DelegateCommand(AdicionarUnidadeCarga, PodeAdicionarUnidadeCarga);
            RemoverUnidadeCargaCommand = new DelegateCommand<object>(RemoverUnidadeCarga, PodeRemoverUnidadeCarga);
            AdicionarUnidadeTransporteCommand = new DelegateCommand(AdicionarUnidadeTransporte, PodeAdicionarUnidadeTransporte);
            RemoverUnidadeTransporteCommand = new DelegateCommand<object>(RemoverUnidadeTransporte, PodeRemoverUnidadeTransporte);
            AdicionarDocumentoFiscalCommand = new DelegateCommand(AdicionarDocumentoFiscal, PodeAdicionarDocumentoFiscal);
            RemoverDocumentosFiscaisCommand = new DelegateCommand<object>(RemoverDocumentosFiscais, PodeRemoverDocumentosFiscais);
        }

        /// <summary>
        /// A null argument fails the type test, so removal stays disabled when no row is passed.
        /// </summary>
        private bool PodeRemoverDocumentosFiscais(object arg)
        {
            return arg is DocumentoFiscalDescarregamentoDto;
        }

        private void RemoverDocumentosFiscais(object obj)
        {
            DocumentosFiscais.Remover(obj as DocumentoFiscalDescarregamentoDto);
        }

        /// <summary>
        /// Needs both a valid entry in the selected document type and a municipality that passes
        /// the exact-type check. The municipality comes either from the selection dialog or from
        /// the callback given to each document type.
        /// </summary>
        private bool PodeAdicionarDocumentoFiscal()
        {
            var validarChaveAcesso = Tipo.ItemSelecionado.Valid;
            var validarMunicipio = HelperObject.IsExactlyObject<MunicipioDto>(Municipio);

            return validarChaveAcesso && validarMunicipio;
        }

        /// <summary>
        /// The staged transport units are copied into a new List. The later
        /// UnidadesTransporte.Limpar() in LimparPropriedades therefore empties only the staging
        /// list, not the units stored in the document.
        /// </summary>
        private void AdicionarDocumentoFiscal()
        {
            DocumentosFiscais.Adicionar(new DocumentoFiscalDescarregamentoDto
            {
                UnidadesTransporte = new List<UnidadeTransporteDto>(UnidadesTransporte.Itens),
                IsCte = Tipo.ItemSelecionado.IsCte,
                ChaveAcesso = Tipo.ItemSelecionado.ChaveAcesso,
                IndicadorReentrega = Reentrega,
                SegundoCodigoBarras = HelperString.ToStringEmptyWhenNull(SegundoCodigoBarras),
                PrecoTotal = Tipo.ItemSelecionado.PrecoTotal,
                PesoBruto = Tipo.ItemSelecionado.PesoBruto
            });

            // Resets the document inputs so the next access key can be entered, keeping the
            // municipality already chosen.
            LimparPropriedades();
        }

        /// <summary>
        /// LimparPropriedades flips this flag instead of setting it to true. Each reset is then a
        /// real value change and notifies the binding, even if the previous reset left it true.
        /// </summary>
        public bool FocoChaveAcesso
        {
            get { return GetProperty(() => FocoChaveAcesso); }
            set { SetProperty(() => FocoChaveAcesso, value); }
        }

        private bool PodeRemoverUnidadeTransporte(object arg)
        {
            return arg is UnidadeTransporteDto;
        }

        private void RemoverUnidadeTransporte(object obj)
        {
            UnidadesTransporte.Remover(obj as UnidadeTransporteDto);
        }

        private bool PodeAdicionarUnidadeTransporte()
        {
            // Only the identification is required. The type defaults to the first entry and the
            // apportioned quantity may stay at zero.
            return !string.IsNullOrEmpty(IdentificacaoUnidadeTransporte);
        }

        /// <summary>
        /// Seals and cargo units are copied into fresh lists before the staging lists are cleared.
        /// For example, with seals "A" and "B" and one cargo unit staged, the new unit holds both
        /// seals and that cargo unit, and both staging lists then become empty.
        /// </summary>
        private void AdicionarUnidadeTransporte()
        {
            UnidadesTransporte.Adicionar(new UnidadeTransporteDto
            {
                LacresUnidadeTransporte = new List<string>(LacresUnidadeTransporte.Itens),
                UnidadesCarga = new List<UnidadeCargaDto>(UnidadesCarga.Itens),
                TipoUnidadeTransporte = TiposUnidadeTransporte.ItemSelecionado.Key,
                IdentificacaoUnidadeTransporte = IdentificacaoUnidadeTransporte,
                QuantidadeRateadaUnidadeTransporte = QuantidadeRateadaUnidadeTransporte
            });

            LacresUnidadeTransporte.Limpar();
            UnidadesCarga.Limpar();

            // Returns the type selector to its first entry, the same position set when the types
            // were created.
            TiposUnidadeTransporte.PosicionarNoPrimeiro();

            IdentificacaoUnidadeTransporte = string.Empty;
            QuantidadeRateadaUnidadeTransporte = decimal.Zero;

            // The flags are refreshed from PossuiItemSelecionado right after the lists are
            // cleared, alongside the values the AlterouEvent handlers set from Any().
            TemLacresUnidadeTransporte = LacresUnidadeTransporte.PossuiItemSelecionado;
            TemUnidadesCarga = UnidadesCarga.PossuiItemSelecionado;
        }

        private bool PodeRemoverUnidadeCarga(object arg)
        {
            return arg is UnidadeCargaDto;
        }

        private void RemoverUnidadeCarga(object obj)
        {
            UnidadesCarga.Remover(obj as UnidadeCargaDto);
        }

        /// <summary>
        /// As with transport units, a cargo unit needs only a non-empty identification.
        /// </summary>
        private bool PodeAdicionarUnidadeCarga()
        {
            return !string.IsNullOrEmpty(IdentificacaoUnidadeCarga);
        }

        /// <summary>
        /// The cargo unit takes a copy of the staged cargo seals and the key of the selected cargo
        /// type, then every cargo input is reset for the next unit.
        /// </summary>
        private void AdicionarUnidadeCarga()
        {
            UnidadesCarga.Adicionar(new UnidadeCargaDto
            {
                IdentificacaoUnidadeCarga = IdentificacaoUnidadeCarga,
                LacresUnidadeCarga = new List<string>(LacresUnidadeCarga.Itens),
                QuantidadeRateadaUnidadeCarga = QuantidadeRateadaUnidadeCarga,
                TipoUnidadeCarga = TiposUnidadeCarga.ItemSelecionado.Key
            });

            IdentificacaoUnidadeCarga = string.Empty;
            LacresUnidadeCarga.Limpar();
            QuantidadeRateadaUnidadeCarga = decimal.Zero;
            TiposUnidadeCarga.PosicionarNoPrimeiro();
            TemLacresUnidadeCarga = LacresUnidadeCarga.PossuiItemSelecionado;
        }

        /// <summary>
        /// Any string passes, including an empty one; only null or a non-string argument disables
        /// removal.
        /// </summary>
        private bool PodeRemoverLacreUnidadeCarga(object arg)
        {
            return arg is string;
        }

        private void RemoverLacreUnidadeCarga(object obj)
        {
            LacresUnidadeCarga.Remover(obj as string);
        }

        private bool PodeAdicionarLacreUnidadeCarga()
        {
            return !string.IsNullOrEmpty(LacreUnidadeCarga);
        }

        /// <summary>
        /// Clearing the input after adding makes the guard return false until a new seal is typed.
        /// </summary>
        private void AdicionarLacreUnidadeCarga()
        {
            LacresUnidadeCarga.Adicionar(LacreUnidadeCarga);
            LacreUnidadeCarga = string.Empty;
        }

        /// <summary>
        /// Same rule as for cargo seals: any string passes, null does not.
        /// </summary>
        private bool PodeRemoverLacreUnidadeTransporte(object arg)
        {
            return arg is string;
        }

        private void RemoverLacreUnidadeTransporte(object obj)
        {
            LacresUnidadeTransporte.Remover(obj as string);
        }

        private bool PodeAdicionarLacreUnidadeTransporte()
        {
            return !string.IsNullOrEmpty(LacreUnidadeTransporte);
        }

        /// <summary>
        /// The typed seal goes into the transport-unit staging list, and the input is cleared for
        /// the next one.
        /// </summary>
        private void AdicionarLacreUnidadeTransporte()
        {
            LacresUnidadeTransporte.Adicionar(LacreUnidadeTransporte);
            LacreUnidadeTransporte = string.Empty;
        }

        /// <summary>
        /// Driven by the TemUnidadesTransporte setter: the panel opens when units exist and closes
        /// when the list becomes empty.
        /// </summary>
        public bool IsUnidadesTransporteExpanded
        {
            get { return GetProperty(() => IsUnidadesTransporteExpanded); }
            set { SetProperty(() => IsUnidadesTransporteExpanded, value); }
        }

        /// <summary>
        /// Driven by the TemUnidadesCarga setter in the same way.
        /// </summary>
        public bool IsUnidadesCargaExpanded
        {
            get { return GetProperty(() => IsUnidadesCargaExpanded); }
            set { SetProperty(() => IsUnidadesCargaExpanded, value); }
        }

        /// <summary>
        /// A new parameter is built on every read. It names the list view to open and carries a
        /// callback that stores the chosen municipality through the Municipio setter.
        /// </summary>
        public SelecaoCommandParameter<MunicipioDto> MunicipioCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio =>
                {
                    Municipio = municipio;
                }, true);
            }
        }

        /// <summary>
        /// Changing the municipality raises MunicipioNome and Valido, so the displayed name and its
        /// Required validation are re-evaluated.
        /// </summary>
        public MunicipioDto Municipio
        {
            get { return GetProperty(() => Municipio); }
            set
            {
                SetProperty(() => Municipio, value,
                    () =>
                    {
                        RaisePropertiesChanged(() => MunicipioNome, () => Valido);
                    });
            }
        }

        /// <summary>
        /// True once at least one fiscal document exists; with an empty list it is false whatever
        /// the municipality.
        /// </summary>
        public override bool Valido
        {
            get
            {
                return
                    DocumentosFiscais.Itens.Any();
            }
        }

        /// <summary>
        /// Returns "name - state", e.g. Nome "Campinas" and UF.Sigla "SP" give "Campinas - SP".
        /// When the municipality is null or a MunicipioDtoNull it returns an empty string, which
        /// fails Required because AllowEmptyStrings is false.
        /// </summary>
        [Required(
            AllowEmptyStrings = false,
            ErrorMessage = "O campo 'Município' é obrigatório.")]
        public string MunicipioNome
        {
            get
            {
                if (!HelperObject.IsNull(Municipio)
                    && !HelperObject.Is<MunicipioDtoNull>(Municipio))
                {
                    return string.Format("{0} - {1}", Municipio.Nome, Municipio.UF.Sigla);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Holds the NF-e and CT-e entries created in CriarTiposDocumentosFiscais. The selected
        /// item supplies IsCte, the access key, price and weight for a single added document.
        /// </summary>
        [Valid]
        public Lista<TipoDocumento> Tipo { get; set; }

        public string SegundoCodigoBarras
        {
            get { return GetProperty(() => SegundoCodigoBarras); }
            set { SetProperty(() => SegundoCodigoBarras, value); }
        }

        public bool Reentrega
        {
            get { return GetProperty(() => Reentrega); }
            set { SetProperty(() => Reentrega, value); }
        }

        /// <summary>
        /// Keys 1 to 7, filled in CriarTiposUnidadeTransporte; the selected key becomes
        /// TipoUnidadeTransporte.
        /// </summary>
        public Lista<KeyValuePair<int, string>> TiposUnidadeTransporte { get; set; }

        public string IdentificacaoUnidadeTransporte
        {
            get { return GetProperty(() => IdentificacaoUnidadeTransporte); }
            set { SetProperty(() => IdentificacaoUnidadeTransporte, value); }
        }

        public decimal QuantidadeRateadaUnidadeTransporte
        {
            get { return GetProperty(() => QuantidadeRateadaUnidadeTransporte); }
            set { SetProperty(() => QuantidadeRateadaUnidadeTransporte, value); }
        }

        public string LacreUnidadeTransporte
        {
            get { return GetProperty(() => LacreUnidadeTransporte); }
            set { SetProperty(() => LacreUnidadeTransporte, value); }
        }

        /// <summary>
        /// Seals for the transport unit being built; copied into it and emptied by
        /// AdicionarUnidadeTransporte.
        /// </summary>
        public Lista<string> LacresUnidadeTransporte { get; set; }

        public bool TemLacresUnidadeTransporte
        {
            get { return GetProperty(() => TemLacresUnidadeTransporte); }
            set { SetProperty(() => TemLacresUnidadeTransporte, value); }
        }

        /// <summary>
        /// Keys 1 to 4, filled in CriarTiposUnidadeCarga; the selected key becomes
        /// TipoUnidadeCarga.
        /// </summary>
        public Lista<KeyValuePair<int, string>> TiposUnidadeCarga { get; set; }

        public string IdentificacaoUnidadeCarga
        {
            get { return GetProperty(() => IdentificacaoUnidadeCarga); }
            set { SetProperty(() => IdentificacaoUnidadeCarga, value); }
        }

        public decimal QuantidadeRateadaUnidadeCarga
        {
            get { return GetProperty(() => QuantidadeRateadaUnidadeCarga); }
            set { SetProperty(() => QuantidadeRateadaUnidadeCarga, value); }
        }

        public string LacreUnidadeCarga
        {
            get { return GetProperty(() => LacreUnidadeCarga); }
            set { SetProperty(() => LacreUnidadeCarga, value); }
        }

        /// <summary>
        /// Seals for the cargo unit being built; copied into it and emptied by
        /// AdicionarUnidadeCarga.
        /// </summary>
        public Lista<string> LacresUnidadeCarga { get; set; }

        public bool TemLacresUnidadeCarga
        {
            get { return GetProperty(() => TemLacresUnidadeCarga); }
            set { SetProperty(() => TemLacresUnidadeCarga, value); }
        }

        /// <summary>
        /// Cargo units staged for the next transport unit; copied into it and then cleared.
        /// </summary>
        public Lista<UnidadeCargaDto> UnidadesCarga { get; set; }

        /// <summary>
        /// The change callback mirrors the flag into IsUnidadesCargaExpanded, expanding or
        /// collapsing the cargo panel.
        /// </summary>
        public bool TemUnidadesCarga
        {
            get { return GetProperty(() => TemUnidadesCarga); }
            set
            {
                SetProperty(() => TemUnidadesCarga, value,
                    () =>
                    {
                        IsUnidadesCargaExpanded = TemUnidadesCarga;
                    });
            }
        }

        /// <summary>
        /// Transport units staged for the next fiscal document; copied into every document added,
        /// then cleared by LimparPropriedades.
        /// </summary>
        public Lista<UnidadeTransporteDto> UnidadesTransporte { get; set; }

        /// <summary>
        /// The change callback mirrors the flag into IsUnidadesTransporteExpanded.
        /// </summary>
        public bool TemUnidadesTransporte
        {
            get { return GetProperty(() => TemUnidadesTransporte); }
            set
            {
                SetProperty(() => TemUnidadesTransporte, value,
                    () =>
                    {
                        IsUnidadesTransporteExpanded = TemUnidadesTransporte;
                    });
            }
        }

        /// <summary>
        /// Committed documents. They are loaded from the DTO in ProjectedAsViewModel and copied
        /// back in AtualizarDto; Valido reads them.
        /// </summary>
        public Lista<DocumentoFiscalDescarregamentoDto> DocumentosFiscais { get; set; }

        public bool TemDocumentosFiscais
        {
            get { return GetProperty(() => TemDocumentosFiscais); }
            set { SetProperty(() => TemDocumentosFiscais, value); }
        }

        /// <summary>
        /// Builds all lists and selectors from the DTO. Existing documents are added before the
        /// handler is attached, so the initial load does not go through
        /// DocumentosFiscaisOnAlterouEvent.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Municipio = Dto.Municipio;

            DocumentosFiscais = new Lista<DocumentoFiscalDescarregamentoDto>();

            DocumentosFiscais.Adicionar(Dto.DocumentosFiscais);

            DocumentosFiscais.AlterouEvent += DocumentosFiscaisOnAlterouEvent;

            // Set directly because the handler attached above was not yet subscribed when the
            // DTO's documents were added.
            TemDocumentosFiscais = Dto.DocumentosFiscais.Any();

            CriarTiposDocumentosFiscais();
            CriarTiposUnidadeTransporte();
            CriarTiposUnidadeCarga();

            // The staging lists always start empty. Their handlers are attached immediately so
            // each later add, remove or clear updates the matching Tem* flag.
            LacresUnidadeTransporte = new Lista<string>();

            LacresUnidadeTransporte.AlterouEvent += LacresUnidadeTransporteOnAlterouEvent;

            LacresUnidadeCarga = new Lista<string>();

            LacresUnidadeCarga.AlterouEvent += LacresUnidadeCargaOnAlterouEvent;

            UnidadesCarga = new Lista<UnidadeCargaDto>();

            UnidadesCarga.AlterouEvent += UnidadesCargaOnAlterouEvent;

            UnidadesTransporte = new Lista<UnidadeTransporteDto>();

            UnidadesTransporte.AlterouEvent += UnidadesTransporteOnAlterouEvent;
        }

        /// <summary>
        /// Writes back only when the argument is a DescarregamentoDto; any other type returns
        /// without changes. The documents are copied into a new List so later edits to the view
        /// model's Lista do not alter the DTO.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var descarregamentoDto = dto as DescarregamentoDto;

            if (HelperObject.IsNull(descarregamentoDto))
                return;

            descarregamentoDto.Municipio = Municipio;
            descarregamentoDto.DocumentosFiscais = new List<DocumentoFiscalDescarregamentoDto>(DocumentosFiscais.Itens);

            base.AtualizarDto(ref descarregamentoDto);
        }

        /// <summary>
        /// Fixed cargo-unit types; the integer key is what is stored in
        /// UnidadeCargaDto.TipoUnidadeCarga.
        /// </summary>
        private void CriarTiposUnidadeCarga()
        {
            TiposUnidadeCarga = new Lista<KeyValuePair<int, string>>();
            TiposUnidadeCarga.Adicionar(new KeyValuePair<int, string>(1, "Container"));
            TiposUnidadeCarga.Adicionar(new KeyValuePair<int, string>(2, "ULD"));
            TiposUnidadeCarga.Adicionar(new KeyValuePair<int, string>(3, "Pallet"));
            TiposUnidadeCarga.Adicionar(new KeyValuePair<int, string>(4, "Outros"));
            TiposUnidadeCarga.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Fixed transport-unit types; the integer key is what is stored in
        /// UnidadeTransporteDto.TipoUnidadeTransporte.
        /// </summary>
        private void CriarTiposUnidadeTransporte()
        {
            TiposUnidadeTransporte = new Lista<KeyValuePair<int, string>>();
            TiposUnidadeTransporte.Adicionar(new KeyValuePair<int, string>(1, "Rodoviário tração"));
            TiposUnidadeTransporte.Adicionar(new KeyValuePair<int, string>(2, "Rodoviário reboque"));
            TiposUnidadeTransporte.Adicionar(new KeyValuePair<int, string>(3, "Navio"));
            TiposUnidadeTransporte.Adicionar(new KeyValuePair<int, string>(4, "Balsa"));
            TiposUnidadeTransporte.Adicionar(new KeyValuePair<int, string>(5, "Aeronave"));
            TiposUnidadeTransporte.Adicionar(new KeyValuePair<int, string>(6, "Vagão"));
            TiposUnidadeTransporte.Adicionar(new KeyValuePair<int, string>(7, "Outros"));
            TiposUnidadeTransporte.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Each document type receives a callback that assigns Municipio and a bulk handler that
        /// turns a set of looked-up documents into fiscal documents.
        /// </summary>
        private void CriarTiposDocumentosFiscais()
        {
            Tipo = new Lista<TipoDocumento>();
            Tipo.Adicionar(
                 new NotaFiscalEletronica(municipioDto => { Municipio = municipioDto; }, AdicionarVariasNfes)
                , new ConhecimentoTransporteEletronico(municipioDto => { Municipio = municipioDto; }, AdicionarVariosCtes)
                );

            Tipo.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Creates one document per NF-e, taking price from Total and weight from PesoBruto. Every
        /// document gets its own list copy of the same staged transport units. An empty sequence
        /// adds nothing but still resets the inputs.
        /// </summary>
        private void AdicionarVariasNfes(IEnumerable<MovimentacaoBaseDto> nfes)
        {
            foreach (var nfe in nfes)
            {
                DocumentosFiscais.Adicionar(new DocumentoFiscalDescarregamentoDto
                {
                    UnidadesTransporte = new List<UnidadeTransporteDto>(UnidadesTransporte.Itens),
                    IsCte = Tipo.ItemSelecionado.IsCte,
                    ChaveAcesso = nfe.ChaveAcesso,
                    IndicadorReentrega = Reentrega,
                    SegundoCodigoBarras = HelperString.ToStringEmptyWhenNull(SegundoCodigoBarras),
                    PrecoTotal = nfe.Total,
                    PesoBruto = nfe.PesoBruto
                });
            }

            LimparPropriedades();
        }

        /// <summary>
        /// Creates one document per CT-e, with weight and price summed over its NF-es. For example,
        /// NF-es with PesoTotal 10 and 5.5 and ValorTotalNota 100 and 50 give PesoBruto 15.5 and
        /// PrecoTotal 150; a CT-e with an empty Nfes list gets 0 for both.
        /// </summary>
        private void AdicionarVariosCtes(IEnumerable<ConhecimentoTransporteEletronicoDto> ctes)
        {
            foreach (var cte in ctes)
            {
                DocumentosFiscais.Adicionar(new DocumentoFiscalDescarregamentoDto
                {
                    UnidadesTransporte = new List<UnidadeTransporteDto>(UnidadesTransporte.Itens),
                    IsCte = Tipo.ItemSelecionado.IsCte,
                    ChaveAcesso = cte.ChaveAcesso,
                    IndicadorReentrega = Reentrega,
                    SegundoCodigoBarras = HelperString.ToStringEmptyWhenNull(SegundoCodigoBarras),
                    PesoBruto = cte.Nfes.Select(x => x.PesoTotal).Sum(),
                    PrecoTotal = cte.Nfes.Select(x => x.ValorTotalNota).Sum()
                });
            }

            LimparPropriedades();
        }

        /// <summary>
        /// Shared reset after any document is added: it clears staged transport units, the selected
        /// type's entered data, Reentrega and the second barcode. The municipality is kept, so
        /// consecutive documents for the same place need no reselection.
        /// </summary>
        private void LimparPropriedades()
        {
            UnidadesTransporte.Limpar();

            Tipo.ItemSelecionado.Limpar();
            Tipo.PosicionarNoPrimeiro();

            Reentrega = false;
            SegundoCodigoBarras = string.Empty;
            TemLacresUnidadeTransporte = UnidadesTransporte.PossuiItemSelecionado;

            // The focus toggle is passed to DormirAsync with 100 as its first argument, so the
            // flag flips from inside that call rather than immediately.
            DormirAsync(100, o => { FocoChaveAcesso = !FocoChaveAcesso; });
        }

        /// <summary>
        /// The handler receives the list's current items; an empty list sets the flag to false.
        /// </summary>
        private void DocumentosFiscaisOnAlterouEvent(object sender, IEnumerable<DocumentoFiscalDescarregamentoDto> documentoFiscalDescarregamentoDtos)
        {
            TemDocumentosFiscais = documentoFiscalDescarregamentoDtos.Any();
        }

        /// <summary>
        /// Feeds TemUnidadesTransporte, whose setter also drives the transport panel's expansion.
        /// </summary>
        private void UnidadesTransporteOnAlterouEvent(object sender, IEnumerable<UnidadeTransporteDto> unidadeTransporteDtos)
        {
            TemUnidadesTransporte = unidadeTransporteDtos.Any();
        }

        /// <summary>
        /// Feeds TemUnidadesCarga, whose setter also drives the cargo panel's expansion.
        /// </summary>
        private void UnidadesCargaOnAlterouEvent(object sender, IEnumerable<UnidadeCargaDto> unidadeCargaDtos)
        {
            TemUnidadesCarga = unidadeCargaDtos.Any();
        }

        /// <summary>
        /// Keeps TemLacresUnidadeCarga in step with the cargo seal staging list.
        /// </summary>
        private void LacresUnidadeCargaOnAlterouEvent(object sender, IEnumerable<string> enumerable)
        {
            TemLacresUnidadeCarga = enumerable.Any();
        }

        /// <summary>
        /// Keeps TemLacresUnidadeTransporte in step with the transport seal staging list.
        /// </summary>
        private void LacresUnidadeTransporteOnAlterouEvent(object sender, IEnumerable<string> enumerable)
        {
            TemLacresUnidadeTransporte = enumerable.Any();
        }


        /// <summary>
        /// All ten commands are assigned once in the constructor and bound by the view.
        /// </summary>
        public System.Windows.Input.ICommand AdicionarLacreUnidadeTransporteCommand { get; set; }
        public System.Windows.Input.ICommand RemoverLacreUnidadeTransporteCommand { get; set; }
        public System.Windows.Input.ICommand AdicionarLacreUnidadeCargaCommand { get; set; }
        public System.Windows.Input.ICommand RemoverLacreUnidadeCargaCommand { get; set; }
        public System.Windows.Input.ICommand AdicionarUnidadeCargaCommand { get; set; }
        public System.Windows.Input.ICommand RemoverUnidadeCargaCommand { get; set; }
        public System.Windows.Input.ICommand AdicionarUnidadeTransporteCommand { get; set; }
        public System.Windows.Input.ICommand RemoverUnidadeTransporteCommand { get; set; }
        public System.Windows.Input.ICommand AdicionarDocumentoFiscalCommand { get; set; }
        public System.Windows.Input.ICommand RemoverDocumentosFiscaisCommand { get; set; }

        /// <summary>
        /// Assumes ProjectedAsViewModel has created every list. Handlers are detached before the
        /// lists are disposed, and the base disposal runs last.
        /// </summary>
        public override void Dispose()
        {
            LacresUnidadeTransporte.AlterouEvent -= LacresUnidadeTransporteOnAlterouEvent;

            LacresUnidadeCarga.AlterouEvent -= LacresUnidadeCargaOnAlterouEvent;

            UnidadesCarga.AlterouEvent -= UnidadesCargaOnAlterouEvent;

            UnidadesTransporte.AlterouEvent -= UnidadesTransporteOnAlterouEvent;

            DocumentosFiscais.Dispose();
            Tipo.Dispose();
            UnidadesTransporte.Dispose();
            UnidadesCarga.Dispose();
            LacresUnidadeTransporte.Dispose();
            LacresUnidadeCarga.Dispose();
            UnidadesCarga.Dispose();
            UnidadesTransporte.Dispose();

            base.Dispose();
        }
    }
}
