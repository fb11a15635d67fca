/*
 * A view model for editing the restaurant self-service settings held in a ConfiguracaoDto.
 * ProjectedAsViewModel wraps each field of the DTO's AutoatendimentoRestaurante section in a small
 * per-field view model, and AtualizarDto copies them back. A few settings come instead from the
 * ConfiguracaoClient given to the constructor and are written back through the DTO's own
 * ConfiguracaoClient. Event handlers keep derived state in step: the weighable products of
 * ListaProdutos are mirrored into two selection lists, and the finalization type and receipt flag
 * drive a computed visibility property. Dispose detaches the handlers that ProjectedAsViewModel
 * attaches, so it expects that method to have run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Binds the self-service section of the configuration screen; each editable value is a
    /// property stored through GetProperty/SetProperty, so every assignment raises change
    /// notification.
    /// </summary>
    public class AutoatendimentoRestauranteViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        #region Construtores

        /// <summary>
        /// Client-side configuration source passed to the constructor; ProjectedAsViewModel reads
        /// the buffet image directory and the open-on-login flag from it.
        /// </summary>
        protected readonly ConfiguracaoClient ConfiguracaoClientDto;

        /// <summary>
        /// The two selection lists are created here because the ListaProdutos setter appends to
        /// both of them, so they must exist before ListaProdutos is first assigned.
        /// </summary>
        public AutoatendimentoRestauranteViewModel(ConfiguracaoDto configuracaoDto, ConfiguracaoClient configuracaoClientDto)
            : base(configuracaoDto)
        {
            ConfiguracaoClientDto = configuracaoClientDto;
            ListaProdutosFixar = new Lista<ProdutoAutoatendimento>();
            ListaProdutosPrincipal = new Lista<ProdutoAutoatendimento>();
        }

        #endregion

        #region Propriedades

        public SelecaoArquivoViewModel NomeImagemTelaInicial
        {
            get { return GetProperty(() => NomeImagemTelaInicial); }
            set { SetProperty(() => NomeImagemTelaInicial, value); }
        }

        public ByteViewModel ImagemTelaInicial
        {
            get { return GetProperty(() => ImagemTelaInicial); }
            set { SetProperty(() => ImagemTelaInicial, value); }
        }

        public TextoViewModel TextoTelaInicial
        {
            get { return GetProperty(() => TextoTelaInicial); }
            set { SetProperty(() => TextoTelaInicial, value); }
        }

        public ComboBoxViewModel TipoFinalizacaoAutoatendimentoBalanca
        {
            get { return GetProperty(() => TipoFinalizacaoAutoatendimentoBalanca); }
            set { SetProperty(() => TipoFinalizacaoAutoatendimentoBalanca, value); }
        }

        public ListaStringViewModel ListaProdutosImpressaoComanda
        {
            get { return GetProperty(() => ListaProdutosImpressaoComanda); }
            set { SetProperty(() => ListaProdutosImpressaoComanda, value); }
        }

        public ListaProdutoServicoViewModel ListaProdutos
        {
            get { return GetProperty(() => ListaProdutos); }
            set
            {
                // The callback runs only when the value actually changes, so reassigning the same
                // instance does not append the weighable products to the two lists a second time.
                SetProperty(() => ListaProdutos, value, () =>
                {
                    // Only weighable products (Pesavel) are offered for fixing or for choosing as
                    // the main item; an empty product list leaves both selection lists unchanged.
                    var listaProdutosPesaveis = value.Valor.Itens.Where(x => x.Pesavel).ToList();

                    ListaProdutosFixar.Adicionar(listaProdutosPesaveis);
                    ListaProdutosPrincipal.Adicionar(listaProdutosPesaveis);

                    var configuracaoAutoatendimento = Dto.ConfiguracaoClient?.ConfiguracaoAutoatendimento;
                    // Each flag is set from whether a reference is stored. If both references are
                    // set, FixarSomenteUmProduto becomes true first and clears
                    // DefinirItemPrincipal, then DefinirItemPrincipal becomes true and clears
                    // FixarSomenteUmProduto, so the main-item option ends up selected.
                    FixarSomenteUmProduto = !(configuracaoAutoatendimento?.ProdutoFixoReferencia).IsNullOrEmpty();
                    DefinirItemPrincipal = !(configuracaoAutoatendimento?.ProdutoPrincipalReferencia).IsNullOrEmpty();
                    // The stored selections are applied at once and then again through DormirAsync
                    // with 100, so the positioning runs twice.
                    PosicionarProdutosSelecionados(configuracaoAutoatendimento);
                    DormirAsync(100, o => PosicionarProdutosSelecionados(configuracaoAutoatendimento));
                });
            }
        }

        public Lista<ProdutoAutoatendimento> ListaProdutosFixar
        {
            get { return GetProperty(() => ListaProdutosFixar); }
            set { SetProperty(() => ListaProdutosFixar, value); }
        }

        public Lista<ProdutoAutoatendimento> ListaProdutosPrincipal
        {
            get { return GetProperty(() => ListaProdutosPrincipal); }
            set { SetProperty(() => ListaProdutosPrincipal, value); }
        }

        public BoleanoViewModel ImprimirNotificacoesAutoatendimentoMobile
        {
            get { return GetProperty(() => ImprimirNotificacoesAutoatendimentoMobile); }
            set { SetProperty(() => ImprimirNotificacoesAutoatendimentoMobile, value); }
        }

        public InteiroViewModel TempoMedioAtendimento
        {
            get { return GetProperty(() => TempoMedioAtendimento); }
            set { SetProperty(() => TempoMedioAtendimento, value); }
        }

        /// <summary>
        /// Mutually exclusive with DefinirItemPrincipal. Turning this on clears the other flag,
        /// whose callback then sees false and does nothing, so the two setters never loop.
        /// </summary>
        public bool FixarSomenteUmProduto
        {
            get { return GetProperty(() => FixarSomenteUmProduto); }
            set
            {
                SetProperty(() => FixarSomenteUmProduto, value, () =>
                {
                    if (FixarSomenteUmProduto)
                        DefinirItemPrincipal = false;
                });
            }
        }

        /// <summary>
        /// Mirror of FixarSomenteUmProduto: turning this on clears that flag, and turning it off
        /// leaves the other flag as it is.
        /// </summary>
        public bool DefinirItemPrincipal
        {
            get { return GetProperty(() => DefinirItemPrincipal); }
            set
            {
                SetProperty(() => DefinirItemPrincipal, value, () =>
                {
                    if (DefinirItemPrincipal)
                        FixarSomenteUmProduto = false;
                });
            }
        }

        public BoleanoViewModel NaoDescontarTaraProduto
        {
            get { return GetProperty(() => NaoDescontarTaraProduto); }
            set { SetProperty(() => NaoDescontarTaraProduto, value); }
        }

        public BoleanoViewModel NaoImprimirCasoPesoMenorTara
        {
            get { return GetProperty(() => NaoImprimirCasoPesoMenorTara); }
            set { SetProperty(() => NaoImprimirCasoPesoMenorTara, value); }
        }

        public SelecaoArquivoViewModel NomeImagemTelaInicialBuffet
        {
            get { return GetProperty(() => NomeImagemTelaInicialBuffet); }
            set { SetProperty(() => NomeImagemTelaInicialBuffet, value); }
        }

        public BoleanoViewModel AbrirAutoatendimentoBalancaAoLogar
        {
            get { return GetProperty(() => AbrirAutoatendimentoBalancaAoLogar); }
            set { SetProperty(() => AbrirAutoatendimentoBalancaAoLogar, value); }
        }

        public BoleanoViewModel ImprimirComprovanteComanda
        {
            get { return GetProperty(() => ImprimirComprovanteComanda); }
            set { SetProperty(() => ImprimirComprovanteComanda, value); }
        }

        public BoleanoViewModel GerarNumeracaoComandaAutoatendimentoAutomaticamente
        {
            get { return GetProperty(() => GerarNumeracaoComandaAutoatendimentoAutomaticamente); }
            set { SetProperty(() => GerarNumeracaoComandaAutoatendimentoAutomaticamente, value); }
        }

        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaComandaAutoatendimento
        {
            get { return GetProperty(() => SequenciaComandaAutoatendimento); }
            set { SetProperty(() => SequenciaComandaAutoatendimento, value); }
        }

        /// <summary>
        /// Computed on every read from DadosSistema.ModuloDisponivel(112); nothing is stored and no
        /// change notification is raised for it.
        /// </summary>
        public bool MostrarConfiguracoesAutoatendimentoBalanca
        {
            get { return DadosSistema.ModuloDisponivel(112); }
        }

        /// <summary>
        /// Computed, so the two handlers below raise its change notification by hand. It is true
        /// when the finalization type code is 2 or the receipt flag is on; for example, code 1 with
        /// the flag off gives false.
        /// </summary>
        public bool ComponentesVisiveisQuandoImprimirComprovanteComanda
        {
            get
            {
                return TipoFinalizacaoAutoatendimentoBalanca.ComboBox.ItemSelecionado.Codigo == 2 ||
                       ImprimirComprovanteComanda.Valor;
            }
        }

        public TextoViewModel TextoTelaInicialAutoatendimento
        {
            get { return GetProperty(() => TextoTelaInicialAutoatendimento); }
            set { SetProperty(() => TextoTelaInicialAutoatendimento, value); }
        }

        public BoleanoViewModel SolicitarQuantidadeItemUnidade
        {
            get { return GetProperty(() => SolicitarQuantidadeItemUnidade); }
            set { SetProperty(() => SolicitarQuantidadeItemUnidade, value); }
        }

        public BoleanoViewModel InterfaceAmpliadaAutoatendimento
        {
            get { return GetProperty(() => InterfaceAmpliadaAutoatendimento); }
            set { SetProperty(() => InterfaceAmpliadaAutoatendimento, value); }
        }

        #endregion

        #region Implementacoes Base

        /// <summary>
        /// Builds every field view model from the DTO. Assigning ListaProdutos runs its setter
        /// callback, which loads the weighable products already present. The add and remove
        /// handlers are attached only afterwards, so they see just the later edits and the initial
        /// items are not added twice.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            NomeImagemTelaInicial = new SelecaoArquivoViewModel(Dto.AutoatendimentoRestaurante.NomeImagemTelaInicial);
            NomeImagemTelaInicial.PropertyChanged += NomeImagemTelaInicialOnPropertyChanged;
            ImagemTelaInicial = new ByteViewModel(Dto.AutoatendimentoRestaurante.ImagemTelaInicial);
            TextoTelaInicial = new TextoViewModel(Dto.AutoatendimentoRestaurante.TextoTelaInicial);
            TipoFinalizacaoAutoatendimentoBalanca = new ComboBoxViewModel(
                Dto.AutoatendimentoRestaurante.TipoFinalizacaoAutoatendimentoBalanca);
            TipoFinalizacaoAutoatendimentoBalanca.ComboBox.AlterouItemSelecionadoEvent +=
                ComboBoxOnAlterouItemSelecionadoEvent;
            ListaProdutosImpressaoComanda =
                new ListaStringViewModel(Dto.AutoatendimentoRestaurante.ListaProdutosImpressaoComanda);
            ListaProdutos = new ListaProdutoServicoViewModel(Dto.AutoatendimentoRestaurante.ListaProdutos);
            ListaProdutos.Valor.AdicionouEvent += ValorOnAdicionouEvent;
            ListaProdutos.Valor.RemoveuEvent += ValorOnRemoveuEvent;
            TempoMedioAtendimento =
                new InteiroViewModel(Dto.AutoatendimentoRestaurante.TempoMedioAtendimento);
            ImprimirNotificacoesAutoatendimentoMobile = new BoleanoViewModel(Dto.AutoatendimentoRestaurante.ImprimirNotificacoesAutoatendimentoMobile);
            NaoDescontarTaraProduto = new BoleanoViewModel(Dto.AutoatendimentoRestaurante.NaoDescontarTaraProduto);
            NaoImprimirCasoPesoMenorTara =
                new BoleanoViewModel(Dto.AutoatendimentoRestaurante.NaoImprimirCasoPesoMenorTara);
            // The buffet image path and the open-on-login flag are not read from the DTO section.
            // Their DTOs are built here from ConfiguracaoClientDto, with the titles shown on
            // screen.
            var textoDto = new TextoDto
            {
                Titulo = "Imagem da tela inicial",
                Valor = ConfiguracaoClientDto.ObterDiretorioImagemTelaInicialBuffet()
            };
            NomeImagemTelaInicialBuffet = new SelecaoArquivoViewModel(textoDto);

            var boleanoDto = new BoleanoDto
            {
                Titulo = "Abrir Autoatendimento ao logar",
                Valor = ConfiguracaoClientDto.AbrirAutoatendimentoBalancaAoLogar
            };
            AbrirAutoatendimentoBalancaAoLogar = new BoleanoViewModel(boleanoDto);
            ImprimirComprovanteComanda = new BoleanoViewModel(Dto.AutoatendimentoRestaurante.ImprimirComprovanteComanda);
            ImprimirComprovanteComanda.PropertyChanged += ImprimirComprovanteComandaOnPropertyChanged;
            GerarNumeracaoComandaAutoatendimentoAutomaticamente = new BoleanoViewModel(Dto.AutoatendimentoRestaurante.GerarNumeracaoComandaAutoatendimentoAutomaticamente);
            SequenciaComandaAutoatendimento = new SelecaoViewModel<SequenciaMovimentacaoDto>(
                Dto.AutoatendimentoRestaurante.SequenciaComandaAutoatendimento, "SequenciaMovimentacaoListaView", true);
            // Adds a parameter with key "SequenciaMovimentacao" and value Comanda to the command
            // that opens "SequenciaMovimentacaoListaView".
            SequenciaComandaAutoatendimento.SelecaoCommandParameter.Parametros.Add(
                "SequenciaMovimentacao", TipoSequenciaMovimentacao.Comanda);
            TextoTelaInicialAutoatendimento =
                new TextoViewModel(Dto.AutoatendimentoRestaurante.TextoTelaInicialAutoatendimento);
            SolicitarQuantidadeItemUnidade = new BoleanoViewModel(Dto.AutoatendimentoRestaurante.SolicitarQuantidadeItemUnidade);
            InterfaceAmpliadaAutoatendimento = new BoleanoViewModel(Dto.AutoatendimentoRestaurante.InterfaceAmpliadaAutoatendimento);
        }

        private void ImprimirComprovanteComandaOnPropertyChanged(object sender,
            PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a change of Valor affects the visibility rule, so notifications for other
            // properties are ignored.
            if (propertyChangedEventArgs.PropertyName.Equals("Valor"))
            {
                RaisePropertyChanged(() => ComponentesVisiveisQuandoImprimirComprovanteComanda);
            }
        }

        private void ComboBoxOnAlterouItemSelecionadoEvent(object sender, CodigoDescricaoDto codigoDescricaoDto)
        {
            RaisePropertyChanged(() => ComponentesVisiveisQuandoImprimirComprovanteComanda);
            // Code 2 turns the receipt flag off. That assignment raises PropertyChanged on Valor,
            // so the handler above raises the visibility notification a second time.
            if (TipoFinalizacaoAutoatendimentoBalanca.ComboBox.ItemSelecionado.Codigo == 2)
            {
                ImprimirComprovanteComanda.Valor = false;
            }
        }

        /// <summary>
        /// Moves each list's selection to the product whose Id equals the stored reference; a list
        /// is touched only when its flag is on.
        /// </summary>
        private void PosicionarProdutosSelecionados(ConfiguracaoAutoatendimento configuracaoAutoatendimento)
        {
            if (FixarSomenteUmProduto)
                ListaProdutosFixar.Posicionar(x => x.Id.Equals(configuracaoAutoatendimento.ProdutoFixoReferencia));
            
            if (DefinirItemPrincipal)
                ListaProdutosPrincipal.Posicionar(x =>
                    x.Id.Equals(configuracaoAutoatendimento.ProdutoPrincipalReferencia));
        }

        /// <summary>
        /// Keeps the two selection lists in step with products added to ListaProdutos after
        /// projection; products that are not weighable are ignored.
        /// </summary>
        private void ValorOnAdicionouEvent(object sender, ProdutoAutoatendimento produtoAutoatendimento)
        {
            if (!produtoAutoatendimento.Pesavel)
                return;

            ListaProdutosFixar.Adicionar(produtoAutoatendimento);
            ListaProdutosPrincipal.Adicionar(produtoAutoatendimento);
        }

        /// <summary>
        /// Counterpart of the add handler: a removed weighable product is also removed from both
        /// selection lists.
        /// </summary>
        private void ValorOnRemoveuEvent(object sender, ProdutoAutoatendimento produtoAutoatendimento)
        {
            if (!produtoAutoatendimento.Pesavel)
                return;

            ListaProdutosFixar.Remover(produtoAutoatendimento);
            ListaProdutosPrincipal.Remover(produtoAutoatendimento);
        }

        /// <summary>
        /// Writes the edited values back into the given DTO and returns without changes if it is
        /// not a ConfiguracaoDto. Most fields are replaced by each field view model's Dto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracaoDtoDto = dto as ConfiguracaoDto;
            if (configuracaoDtoDto.IsNull())
                return;

            configuracaoDtoDto.AutoatendimentoRestaurante.NomeImagemTelaInicial = NomeImagemTelaInicial.Dto;
            // The image bytes are copied into the existing ImagemTelaInicial object rather than
            // replacing it.
            configuracaoDtoDto.AutoatendimentoRestaurante.ImagemTelaInicial.Valor = ImagemTelaInicial.Valor;
            configuracaoDtoDto.AutoatendimentoRestaurante.TextoTelaInicial = TextoTelaInicial.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.TextoTelaInicialAutoatendimento =
                TextoTelaInicialAutoatendimento.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.TipoFinalizacaoAutoatendimentoBalanca =
                TipoFinalizacaoAutoatendimentoBalanca.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.ListaProdutosImpressaoComanda =
                ListaProdutosImpressaoComanda.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.ListaProdutos = ListaProdutos.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.TempoMedioAtendimento = TempoMedioAtendimento.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.ImprimirNotificacoesAutoatendimentoMobile =
                ImprimirNotificacoesAutoatendimentoMobile.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.NaoDescontarTaraProduto = NaoDescontarTaraProduto.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.NaoImprimirCasoPesoMenorTara =
                NaoImprimirCasoPesoMenorTara.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.ImprimirComprovanteComanda = ImprimirComprovanteComanda.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.GerarNumeracaoComandaAutoatendimentoAutomaticamente =
                GerarNumeracaoComandaAutoatendimentoAutomaticamente.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.SequenciaComandaAutoatendimento =
                SequenciaComandaAutoatendimento.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.SolicitarQuantidadeItemUnidade =
                SolicitarQuantidadeItemUnidade.Dto;
            configuracaoDtoDto.AutoatendimentoRestaurante.InterfaceAmpliadaAutoatendimento =
                InterfaceAmpliadaAutoatendimento.Dto;

            // Client-side settings go to the DTO's ConfiguracaoClient, and the self-service
            // configuration may be null when no product selection applies.
            configuracaoDtoDto.ConfiguracaoClient.SetarConfiguracaoAutoatendimento(RetornarConfiguracaoAutoatendimento());
            configuracaoDtoDto.ConfiguracaoClient.SetarDiretorioImagemTelaInicialBuffet(NomeImagemTelaInicialBuffet
                .Valor);
            configuracaoDtoDto.ConfiguracaoClient.SetarAbrirAutoatendimentoBalancaAoLogar(
                AbrirAutoatendimentoBalancaAoLogar.Valor);

            // Runs after the automatic-numbering value has been copied, so with the receipt flag
            // off it overrides whatever the user chose and stores false.
            if (!ImprimirComprovanteComanda.Valor)
                configuracaoDtoDto.AutoatendimentoRestaurante.GerarNumeracaoComandaAutoatendimentoAutomaticamente.Valor
                    = false;

            // The base update runs last, after all fields and client settings have been written.
            base.AtualizarDto(ref configuracaoDtoDto);
        }

        /// <summary>
        /// Builds the stored product references from the current selections. A reference is used
        /// only when its flag is on and its list has a selection. For example, with
        /// FixarSomenteUmProduto on and no item selected, and DefinirItemPrincipal off, the result
        /// is null.
        /// </summary>
        private ConfiguracaoAutoatendimento RetornarConfiguracaoAutoatendimento()
        {
            var usarItemPrincipal = FixarSomenteUmProduto && ListaProdutosFixar.PossuiItemSelecionado;
            var usarItemSecundario = DefinirItemPrincipal && ListaProdutosPrincipal.PossuiItemSelecionado;

            if (!usarItemPrincipal && !usarItemSecundario)
                return null;

            // Each Com... call returns the value to keep, so the result is reassigned rather than
            // modified in place.
            var configuracaoAutoatendimento = ConfiguracaoAutoatendimento.Criar();
            if (usarItemPrincipal)
                configuracaoAutoatendimento = configuracaoAutoatendimento
                    .ComProdutoFixoReferencia(ListaProdutosFixar.ItemSelecionado.Id);

            if (usarItemSecundario)
                configuracaoAutoatendimento = configuracaoAutoatendimento
                    .ComProdutoPrincipalReferencia(ListaProdutosPrincipal.ItemSelecionado.Id);

            return configuracaoAutoatendimento;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Reloads the preview bytes whenever the selected file changes. On any exception, such as
        /// a missing file or one that is not an image, the selection is rebuilt from the DTO's
        /// stored value and a message is shown.
        /// </summary>
        private void NomeImagemTelaInicialOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            try
            {
                var imagem = System.Drawing.Image.FromFile((sender as SelecaoArquivoViewModel).Valor);
                ImagemTelaInicial.Valor = ImageToByteArray(imagem);
            }
            catch (Exception)
            {
                NomeImagemTelaInicial = new SelecaoArquivoViewModel(Dto.AutoatendimentoRestaurante.NomeImagemTelaInicial);
                DialogoFactory.MostrarDialogoConfirma("Não é possível carregar o arquivo selecionado.", false);
            }
        }

        /// <summary>
        /// Saves in the image's own RawFormat, so the bytes keep the format of the loaded file
        /// rather than being converted.
        /// </summary>
        private byte[] ImageToByteArray(System.Drawing.Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                imageIn.Save(ms, imageIn.RawFormat);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// No field of this section is validated; the view model always reports itself valid.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }

        /// <summary>
        /// Detaches the handlers attached in ProjectedAsViewModel. It dereferences the properties
        /// that method creates, so they must have been created before Dispose is called.
        /// </summary>
        public override void Dispose()
        {
            TipoFinalizacaoAutoatendimentoBalanca.ComboBox.AlterouItemSelecionadoEvent -=
                ComboBoxOnAlterouItemSelecionadoEvent;
            ImprimirComprovanteComanda.PropertyChanged -= ImprimirComprovanteComandaOnPropertyChanged;
            NomeImagemTelaInicial.PropertyChanged -= NomeImagemTelaInicialOnPropertyChanged;
            ListaProdutos.Valor.AdicionouEvent -= ValorOnAdicionouEvent;
            ListaProdutos.Valor.RemoveuEvent -= ValorOnRemoveuEvent;
            base.Dispose();
        }

        #endregion
    }
}
