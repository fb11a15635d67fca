/*
 * Edits one product record for the company being worked in. It is built from a
 * ProdutoServicoEmpresaDto, which holds shared product data under ProdutoServico.Produto and
 * company-specific data under ProdutoEmpresa. ProjectedAsViewModel copies both parts into
 * change-notifying properties, and AtualizarDto writes them back to the same two places. The two
 * barcode setters display a validity flag and pass each new value to the caller's identifier
 * check. Selection parameters open list views that fill brand, line, location, genre, nutrition,
 * extra-info and returnable-container fields, and the Remover commands reset those fields to
 * placeholder DTOs.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Application.Main.Dto.Cadastros.IntervalosValidade;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.Events;
using Otus.Modulo.ProdutosServicos.ViewModels.IntervalosValidade;
using Prism.Events;
using Prism.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Produtos
{
    public class ProdutoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Callback supplied by the owner and invoked from both barcode setters with the value
        /// after LimparEspacos, including while ProjectedAsViewModel loads the record.
        /// </summary>
        private readonly Action<string> _validarIdentificadores;

        /// <summary>
        /// Every command is created here and bound once, so a view can bind to the command
        /// properties right after construction, before any data is projected.
        /// </summary>
        public ProdutoViewModel(ProdutoServicoEmpresaDto dto, bool empresaIsMatriz, Action<string> validarIdentificadores) :
            base(dto)
        {
            _validarIdentificadores = validarIdentificadores;
            EmpresaIsMatriz = empresaIsMatriz;
            RemoverMarcaCommand = new DelegateCommand(RemoverMarca);
            RemoverLinhaCommand = new DelegateCommand(RemoverLinha);
            GerarCodigoBarrasCommand = new DelegateCommand(GerarCodigoBarras);
            GerarCodigoBarrasTributavelCommand = new DelegateCommand(GerarCodigoBarrasTributavel);
            RemoverGeneroCommand = new DelegateCommand(RemoverGenero);
            RemoverLocalizacaoCommand = new DelegateCommand(RemoverLocalizacao);
            RemoverInformacaoNutricionalCommand = new DelegateCommand(RemoverInformacaoNutricional);
            RemoverInformacaoExtraCommand = new DelegateCommand(RemoverInformacaoExtra);
            RemoverVasilhameCommand = new DelegateCommand(RemoverVasilhame);
        }

        public bool EmpresaIsMatriz { get; }

        public virtual SelecaoCommandParameter<MarcaDto> MarcaCommandParameter
        {
            get
            {
                // A new parameter object is built on each read, naming the list view to open and a
                // callback that stores the chosen DTO through the property setter so bindings are
                // notified.
                return new SelecaoCommandParameter<MarcaDto>("MarcaListaView", marca => { Marca = marca; }, true);
            }
        }

        public virtual SelecaoCommandParameter<LinhaDto> LinhaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<LinhaDto>("LinhaListaView", linha => { Linha = linha; }, true);
            }
        }

        public virtual SelecaoCommandParameter<LocalizacaoDto> LocalizacaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<LocalizacaoDto>("LocalizacaoListaView", localizacao => { Localizacao = localizacao;  }, true);
            }
        }

        public SelecaoCommandParameter<InformacaoNutricionalDto> InformacaoNutricionalCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<InformacaoNutricionalDto>("InformacaoNutricionalListaView", informacaoNutricional => { InformacaoNutricional = informacaoNutricional; }, true);
            }
        }

        public SelecaoCommandParameter<InformacaoExtraDto> InformacaoExtraCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<InformacaoExtraDto>("InformacaoExtraListaView", informacaoExtra => { InformacaoExtra = informacaoExtra; }, true);
            }
        }

        public SelecaoCommandParameter<GeneroItemDto> GeneroItemCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<GeneroItemDto>("GeneroItemListaView", generoItem => { GeneroItem = generoItem; }, true);
            }
        }

        /// <summary>
        /// Plain auto-property without change notification: it is set once in ProjectedAsViewModel
        /// and compressed back into the DTO in AtualizarDto.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource Imagem { get; set; }

        public ReferenciaPretoEtiquetaCombobox OpcoesReferenciaPrecoEtiqueta
        {
            get { return GetProperty(() => OpcoesReferenciaPrecoEtiqueta); }
            set { SetProperty(() => OpcoesReferenciaPrecoEtiqueta, value); }
        }

        public bool Pesavel
        {
            get { return GetProperty(() => Pesavel); }
            set { SetProperty(() => Pesavel, value); }
        }

        public string CodigoBarras
        {
            get { return GetProperty(() => CodigoBarras); }
            // Work in the change callback runs when the value is assigned here, so both generated
            // codes and projected codes go through the same checks.
            set { SetProperty(() => CodigoBarras, value, () =>
            {
                // The flag is Visible only when the code is non-empty and Validar fails; for
                // example, an empty string gives Collapsed, and a non-empty code that Validar
                // rejects gives Visible, showing the warning.
                CodigoBarrasValido = CodigoBarras.Validar() || string.IsNullOrEmpty(CodigoBarras) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

                _validarIdentificadores(CodigoBarras.LimparEspacos());
            }); }
        }

        public System.Windows.Visibility CodigoBarrasValido
        {
            get { return GetProperty(() => CodigoBarrasValido); }
            set { SetProperty(() => CodigoBarrasValido, value); }
        }

        public string CodigoBarrasTributavel
        {
            get { return GetProperty(() => CodigoBarrasTributavel); }
            set
            {
                SetProperty(() => CodigoBarrasTributavel, value, () =>
                {
                    // Follows the same rule as the main barcode: an empty or valid code hides the
                    // indicator, and any other code shows it.
                    CodigoBarrasTributavelValido = CodigoBarrasTributavel.Validar() || string.IsNullOrEmpty(CodigoBarrasTributavel) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

                    // Shares the identifier callback with CodigoBarras, so the owner receives both
                    // codes through one entry point.
                    _validarIdentificadores(CodigoBarrasTributavel.LimparEspacos());
                });
            }
        }

        public System.Windows.Visibility CodigoBarrasTributavelValido
        {
            get { return GetProperty(() => CodigoBarrasTributavelValido); }
            set { SetProperty(() => CodigoBarrasTributavelValido, value); }
        }

        public MarcaDto Marca
        {
            get { return GetProperty(() => Marca); }
            set { SetProperty(() => Marca, value); }
        }

        public string CodigoFabricante
        {
            get { return GetProperty(() => CodigoFabricante); }
            set { SetProperty(() => CodigoFabricante, value); }
        }

        public LinhaDto Linha
        {
            get { return GetProperty(() => Linha); }
            set { SetProperty(() => Linha, value); }
        }

        public LocalizacaoDto Localizacao
        {
            get { return GetProperty(() => Localizacao); }
            set { SetProperty(() => Localizacao, value); }
        }

        /// <summary>
        /// Assigned only in ProjectedAsViewModel; AtualizarDto and Dispose dereference it, so they
        /// rely on projection having run first.
        /// </summary>
        public TipoItemComboBoxViewModel TiposItem { get; set; }

        /// <summary>
        /// Paired with IntervalosValidade: both are read from the same IntervaloValidade DTO, and
        /// AtualizarDto rebuilds that DTO by passing this number to IntervalosValidade.Dto.
        /// </summary>
        public int TempoValidade
        {
            get { return GetProperty(() => TempoValidade); }
            set { SetProperty(() => TempoValidade, value); }
        }

        public IntervaloValidadeComboBoxViewModel  IntervalosValidade { get; set; }

        public decimal PesoLiquido
        {
            get { return GetProperty(() => PesoLiquido); }
            set { SetProperty(() => PesoLiquido, value); }
        }

        public decimal PesoBruto
        {
            get { return GetProperty(() => PesoBruto); }
            set { SetProperty(() => PesoBruto, value); }
        }

        public decimal Tara
        {
            get { return GetProperty(() => Tara); }
            set { SetProperty(() => Tara, value); }
        }

        public string NumeroFichaConteudoImportacao
        {
            get { return GetProperty(() => NumeroFichaConteudoImportacao); }
            set { SetProperty(() => NumeroFichaConteudoImportacao, value); }
        }

        public GeneroItemDto GeneroItem
        {
            get { return GetProperty(() => GeneroItem); }
            set { SetProperty(() => GeneroItem, value); }
        }

        public InformacaoNutricionalDto InformacaoNutricional
        {
            get { return GetProperty(() => InformacaoNutricional); }
            set { SetProperty(() => InformacaoNutricional, value); }
        }

        public InformacaoExtraDto InformacaoExtra
        {
            get { return GetProperty(() => InformacaoExtra); }
            set { SetProperty(() => InformacaoExtra, value); }
        }

        public DelegateCommand GerarCodigoBarrasCommand { get; set; }
        public DelegateCommand GerarCodigoBarrasTributavelCommand { get; set; }
        public DelegateCommand RemoverMarcaCommand { get; set; }
        public DelegateCommand RemoverLinhaCommand { get; set; }
        public DelegateCommand RemoverGeneroCommand { get; set; }
        public DelegateCommand RemoverLocalizacaoCommand { get; set; }
        public DelegateCommand RemoverInformacaoNutricionalCommand { get; set; }
        public DelegateCommand RemoverInformacaoExtraCommand { get; set; }
        public DelegateCommand RemoverVasilhameCommand { get; set; }

        private void GerarCodigoBarras()
        {
            // The new code goes through the CodigoBarras setter, so the validity flag and
            // identifier callback run before the event is published.
            var codigoBarras = CodigoBarrasService.GerarCodigoBarras();
            CodigoBarras = codigoBarras;
            // The event carries no data, so listeners learn only that a code was generated, not
            // which field received it or what the value is.
            DadosSistema.GetEventPublisher().Publish(new GerouCodigoBarrasEvent());
        }

        private void GerarCodigoBarrasTributavel()
        {
            var codigoBarras = CodigoBarrasService.GerarCodigoBarras();
            CodigoBarrasTributavel = codigoBarras;
            // Publishes the same event type as the main barcode command, so subscribers cannot
            // distinguish the two.
            DadosSistema.GetEventPublisher().Publish(new GerouCodigoBarrasEvent());
        }

        #region [ Funcoes ]

        private void RemoverMarca()
        {
            // A placeholder object is assigned instead of null, so AtualizarDto writes a
            // MarcaDtoNull into the product. The other Remover methods below follow the same
            // pattern.
            Marca = new MarcaDtoNull();
        }

        private void RemoverLinha()
        {
            Linha = new LinhaDtoNull();
        }

        private void RemoverLocalizacao()
        {
            Localizacao = new LocalizacaoDtoNull();
        }

        private void RemoverGenero()
        {
            GeneroItem = new GeneroItemDtoNull();
        }

        private void RemoverInformacaoNutricional()
        {
            InformacaoNutricional = new InformacaoNutricionalDtoNull();
        }

        private void RemoverInformacaoExtra()
        {
            InformacaoExtra = new InformacaoExtraDtoNull();
        }

        private void RemoverVasilhame()
        {
            // The returnable container is held as a reference string plus a description object, so
            // both must be cleared together to keep the display and the saved reference
            // consistent.
            VasilhameReferencia = string.Empty;
            VasilhameDescricao = new EntityDescricaoDto();
        }

        public EntityDescricaoDto VasilhameDescricao
        {
            get { return GetProperty(() => VasilhameDescricao); }
            set { SetProperty(() => VasilhameDescricao, value); }
        }

        public string VasilhameReferencia
        {
            get { return GetProperty(() => VasilhameReferencia); }
            set { SetProperty(() => VasilhameReferencia, value); }
        }

        /// <summary>
        /// Computed once in ProjectedAsViewModel from the product type and never written back by
        /// AtualizarDto.
        /// </summary>
        public bool TipoProdutoVasilhame
        {
            get { return GetProperty(() => TipoProdutoVasilhame); }
            set { SetProperty(() => TipoProdutoVasilhame, value); }
        }

        public ISelecaoCommandParameter VasilhameCommandParameter
        {
            get
            {
                // Unlike the other selection parameters, this one adds a validation rule: the
                // selected record's ProdutoServico.Tipo must equal Vasilhame, otherwise the given
                // message is shown, horizontally centred, and the callback does not store the
                // choice.
                return new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
                    "ProdutoServicoListaView",
                    vasilhame =>
                    {
                        // Only the description text is copied into a new EntityDescricaoDto; the
                        // saved link to the container is the selected record's Id in
                        // VasilhameReferencia.
                        VasilhameDescricao = new EntityDescricaoDto {Descricao = vasilhame.ProdutoServico.Descricao};
                        VasilhameReferencia = vasilhame.Id;
                    },
                    new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo == TipoProdutoServico.Vasilhame, "Selecione um cadastro do tipo 'Vasilhame'.", System.Windows.HorizontalAlignment.Center));
            }
        }

        #endregion

        /// <summary>
        /// Reads Dto into the properties and creates the two combo view models. Setting the
        /// barcodes here runs their validity check and the identifier callback during load.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // The combo is seeded with the stored choice and converted back with ObterDto in
            // AtualizarDto.
            OpcoesReferenciaPrecoEtiqueta = new ReferenciaPretoEtiquetaCombobox(Dto.ProdutoEmpresa.ReferenciaPrecoEtiqueta);
            // The stored image is decompressed before it is turned into a bitmap; AtualizarDto
            // reverses this with HelperImage.Compress.
            Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.ProdutoServico.Produto.Imagem));
            Pesavel = Dto.ProdutoServico.Produto.Pesavel;
            CodigoBarras = Dto.ProdutoServico.Produto.CodigoBarras.LimparEspacos();
            CodigoBarrasTributavel = Dto.ProdutoServico.Produto.CodigoBarrasTributavel.LimparEspacos();
            // TiposItem receives the whole Dto rather than one field, and AtualizarDto reads its
            // result through TiposItem.Dto().
            TiposItem = new TipoItemComboBoxViewModel(Dto);
            TempoValidade = Dto.ProdutoServico.Produto.IntervaloValidade.TempoValidade;
            IntervalosValidade = new IntervaloValidadeComboBoxViewModel(Dto.ProdutoServico.Produto.IntervaloValidade);
            PesoLiquido = Dto.ProdutoServico.Produto.PesoLiquido;
            PesoBruto = Dto.ProdutoServico.Produto.PesoBruto;
            NumeroFichaConteudoImportacao = Dto.ProdutoEmpresa.NumeroFichaConteudoImportacao;
            Marca = Dto.ProdutoServico.Produto.Marca;
            CodigoFabricante = Dto.ProdutoServico.Produto.CodigoFabricante;
            Linha = Dto.ProdutoServico.Produto.Linha;
            Localizacao = Dto.ProdutoEmpresa.Localizacao;
            GeneroItem = Dto.ProdutoServico.GeneroItem;
            InformacaoNutricional = Dto.ProdutoServico.Produto.InformacaoNutricional;
            InformacaoExtra = Dto.ProdutoServico.Produto.InformacaoExtra;
            Tara = Dto.ProdutoEmpresa.Tara;
            VasilhameDescricao = Dto.ProdutoEmpresa.VasilhameDescricao;
            VasilhameReferencia = Dto.ProdutoEmpresa.VasilhameProdutoServicoEmpresaReferencia;
            TipoProdutoVasilhame = Dto.ProdutoServico.Tipo == TipoProdutoServico.Vasilhame;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The generic ref parameter is narrowed to the concrete DTO; for any other type, the
            // method returns without writing anything or calling the base.
            var instance = dto as ProdutoServicoEmpresaDto;
            if (instance == null)
            {
                return;
            }

            // Placeholder parts are replaced by real DTOs before any assignment, so the values
            // below land on an object that can hold them.
            if (instance.ProdutoServico.Produto.Is<ProdutoDtoNull>())
            {
                instance.ProdutoServico.Produto = new ProdutoDto();
            }

            if (instance.ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>())
            {
                instance.ProdutoEmpresa = new ProdutoEmpresaDto();
            }

            // Null-object DTOs set by the Remover commands are written back as they are, while
            // barcodes are passed through LimparEspacos again before storing.
            instance.ProdutoServico.Produto.Imagem = HelperImage.Compress(Imagem);
            instance.ProdutoServico.Produto.Pesavel = Pesavel;
            instance.ProdutoServico.Produto.CodigoBarras = CodigoBarras.LimparEspacos();
            instance.ProdutoServico.Produto.CodigoBarrasTributavel = CodigoBarrasTributavel.LimparEspacos();
            instance.ProdutoServico.TipoItem = TiposItem.Dto();
            instance.ProdutoServico.Produto.IntervaloValidade = IntervalosValidade.Dto(TempoValidade);
            instance.ProdutoServico.Produto.PesoLiquido = PesoLiquido;
            instance.ProdutoServico.Produto.PesoBruto = PesoBruto;
            instance.ProdutoEmpresa.NumeroFichaConteudoImportacao = NumeroFichaConteudoImportacao;
            instance.ProdutoServico.Produto.Marca = Marca;
            instance.ProdutoServico.Produto.CodigoFabricante = CodigoFabricante;
            instance.ProdutoServico.Produto.Linha = Linha;
            instance.ProdutoEmpresa.Localizacao = Localizacao;
            instance.ProdutoServico.GeneroItem = GeneroItem;
            // ReferenciaPrecoEtiqueta, NumeroFichaConteudoImportacao, Localizacao, Tara and the
            // returnable-container fields go to ProdutoEmpresa; the other values go to
            // ProdutoServico or its Produto.
            instance.ProdutoEmpresa.ReferenciaPrecoEtiqueta = OpcoesReferenciaPrecoEtiqueta.ObterDto();
            instance.ProdutoServico.Produto.InformacaoNutricional = InformacaoNutricional;
            instance.ProdutoServico.Produto.InformacaoExtra = InformacaoExtra;
            instance.ProdutoEmpresa.Tara = Tara;
            instance.ProdutoEmpresa.VasilhameDescricao = VasilhameDescricao;
            instance.ProdutoEmpresa.VasilhameProdutoServicoEmpresaReferencia = VasilhameReferencia;

            // The base class receives the same object that was just filled in, passed through the
            // local variable.
            base.AtualizarDto(ref instance);
        }

        public override void Dispose()
        {
            // Both combo view models are created in ProjectedAsViewModel, so disposing before
            // projection would dereference unset properties.
            TiposItem.Dispose();
            IntervalosValidade.Dispose();
            base.Dispose();
        }
    }
}
