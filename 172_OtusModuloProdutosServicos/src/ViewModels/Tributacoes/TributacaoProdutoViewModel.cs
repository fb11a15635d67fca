/*
 * Edits the state-tax part of a product record: the chosen state taxation, CEST, UF benefit codes,
 * adjustment entry and presumed-credit values. ProjectedAsViewModel loads them from the product
 * DTO and AtualizarDto writes them back. Choosing a state taxation starts a background fetch of
 * the full taxation record into a static field. That field is shared by every instance and read by
 * the static CEST validator and by the iMendes query parameter. CEST options come from the CEST
 * service by NCM. A similar-product event subscription is opened on projection and released in
 * Dispose.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using Otus.Modulo.ProdutosServicos.Events;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes
{
    public class TributacaoProdutoViewModel : TributacaoViewModel
    {
        #region Fields

        private readonly ICestService _cestService;
        /// <summary>
        /// Static, so the last loaded state taxation is seen by every instance and by the static
        /// ValidarCest; it stays null until ObterTributacaoEstadualCompleta finishes a fetch, and
        /// Dispose does not reset it.
        /// </summary>
        private static TributacaoEstadualDto _tributacaoEstadualDto;
        /// <summary>
        /// Subscription to the similar-product event, created in ProjectedAsViewModel and disposed
        /// in Dispose.
        /// </summary>
        private IDisposable _disposable;

        #endregion

        #region Constructors

        public TributacaoProdutoViewModel(
            ProdutoServicoEmpresaDto produtoServicoEmpresaDto,
            ICestService cestService)
            : base(produtoServicoEmpresaDto)
        {
            _cestService = cestService;
            RemoverAjusteEInformacaoValorProvenienteDocumentoFiscalCommand = new DelegateCommand(RemoverAjusteEInformacaoValorProvenienteDocumentoFiscal);
        }

        private void RemoverAjusteEInformacaoValorProvenienteDocumentoFiscal()
        {
            // Clearing assigns the null-object DTO instead of null.
            AjusteEInformacaoValorProvenienteDocumentoFiscal = new AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull();
        }

        #endregion

        #region Propriedades

        public SelecaoCommandParameter<AjusteEInformacaoValorProvenienteDocumentoFiscalDto> AjusteEInformacaoValorProvenienteDocumentoFiscalCommandParameter
        {
            // The selection view's callback assigns the picked DTO straight to the property.
            get { return new SelecaoCommandParameter<AjusteEInformacaoValorProvenienteDocumentoFiscalDto>("AjusteEInformacaoValorProvenienteDocumentoFiscalListaView", dto => AjusteEInformacaoValorProvenienteDocumentoFiscal = dto); }
        }
        public SelecaoCommandParameter<TributacaoEstadualDto> TributacaoEstadualCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TributacaoEstadualDto>(
                    "TributacaoEstadualListaView",
                    tributacaoEstadual =>
                    {
                        // The full taxation DTO from the list view is reduced to the summary type
                        // that the TributacoesEstadual collection holds.
                        var tributacaoEstadualDesc = new EntityDescricaoDto
                        {
                            Id = tributacaoEstadual.Id,
                            Descricao = tributacaoEstadual.Descricao,
                            Ativo = tributacaoEstadual.Ativo,
                            DataInclusao = tributacaoEstadual.DataInclusao,
                            ToText = tributacaoEstadual.ToText,
                            Versao = tributacaoEstadual.Versao
                        };

                        // Adds only when no entry has the same Id, so picking the same taxation
                        // twice leaves one entry; the add must come first because
                        // PosicionarTributacaoEstadual selects from the collection by Id.
                        if (TributacoesEstadual.All(x => x.Id != tributacaoEstadual.Id))
                            TributacoesEstadual.Add(tributacaoEstadualDesc);
                        PosicionarTributacaoEstadual(tributacaoEstadualDesc);
                    });
            }
        }
        public ISelecaoCommandParameter ConsultarTributacaoEstadualIMendes
        {
            get
            {
                var selecaoCommandParameter =
                    new SelecaoCommandParameter
                        <TributacaoEstadualIMendesDto>
                        ("ConsultarTributacaoEstadualIMendesFichaView", dto => { });

                // Passes the Id of the shared loaded taxation, or null while no fetch has
                // finished; ObterTributacaoEstadualCompleta raises a change on this property after
                // each fetch so the view reads a fresh parameter.
                selecaoCommandParameter.AdicionarParametro("TributacaoEstadualReferencia", _tributacaoEstadualDto?.Id);

                return selecaoCommandParameter;
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'NCM' é obrigatório.")]
        public override string CodigoDescricaoNCMNBS => base.CodigoDescricaoNCMNBS;
        /// <summary>
        /// Rejects an NCM/NBS selection whose Ncm part is the null object, such as a service-only
        /// NBS record.
        /// </summary>
        protected override ValidateParameter<NCMNBSDto> ValidateNCMNBSSelecionado =>
            new ValidateParameter<NCMNBSDto>(
                ncmDto => ncmDto.Ncm.IsNot<NCMDtoNull>(), "Selecione um registro tipo 'NCM'! ");

        public ObservableCollection<EntityDescricaoDto> TributacoesEstadual { get; protected set; }
        [Required(ErrorMessage = "O campo 'Tributação estadual' é obrigatório.")]
        public EntityDescricaoDto TributacaoEstadual
        {
            get { return GetProperty(() => TributacaoEstadual); }
            // DevExpress runs the callback after the value changes, so every new selection starts
            // a background fetch of the full taxation.
            set { SetProperty(() => TributacaoEstadual, value, ObterTributacaoEstadualCompleta); }
        }

        public Lista<Cest> ListaCest
        {
            get { return GetProperty(() => ListaCest); }
            set { SetProperty(() => ListaCest, value); }
        }

        public string Cest
        {
            get { return GetProperty(() => Cest); }
            set { SetProperty(() => Cest, value); }
        }

        /// <summary>
        /// Requires a CEST only under the loaded taxation's row for the emitter's own UF, and only
        /// when that row's NaoContribuinte is a non-null PercentualDto. If its situation is any
        /// listed substitution-tributária kind and the CEST is null or empty, validation fails.
        /// With no loaded taxation, no matching UF row or another situation, any value passes.
        /// </summary>
        public static ValidationResult ValidarCest(object value, ValidationContext context)
        {
            if (_tributacaoEstadualDto?.UfTributacoes.FirstOrDefault(x => x.UF.Sigla.Equals(_tributacaoEstadualDto.UFEmitente.Sigla))
                    ?.NaoContribuinte is PercentualDto percentual && percentual.IsNotNull())
            {
                var cest = value as string;
                if (percentual.SituacaoTributaria.IsSubstituicaoTributaria ||
                    percentual.SituacaoTributaria.IsIcmsCobradoAnteriormentePorSubstituicaoTributaria ||
                    percentual.SituacaoTributaria.IsSubstituicaoTributariaSimplesNacional ||
                    percentual.SituacaoTributaria.IsTributadoComReducaoBaseCalculoESubstituicaoTributaria ||
                    percentual.SituacaoTributaria.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento ||
                    percentual.SituacaoTributaria.IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional ||
                    percentual.SituacaoTributaria.IsTributadoComSubstituicaoTributaria)
                {
                    if (string.IsNullOrEmpty(cest))
                    {
                        // An error with an empty message; any text shown to the user must come
                        // from outside this method.
                        return new ValidationResult(string.Empty);
                    }
                }
            }

            return ValidationResult.Success;
        }

        public string CodigoBeneficioFiscalUf
        {
            get { return GetProperty(() => CodigoBeneficioFiscalUf); }
            set { SetProperty(() => CodigoBeneficioFiscalUf, value); }
        }

        public string CodigoInformacaoAdicionalUf
        {
            get { return GetProperty(() => CodigoInformacaoAdicionalUf); }
            set { SetProperty(() => CodigoInformacaoAdicionalUf, value); }
        }

        public bool SistematicaAtacadista
        {
            get { return GetProperty(() => SistematicaAtacadista); }
            set { SetProperty(() => SistematicaAtacadista, value); }
        }

        public string CodigoItemIndiceParticipacaoMunicipio
        {
            get { return GetProperty(() => CodigoItemIndiceParticipacaoMunicipio); }
            set { SetProperty(() => CodigoItemIndiceParticipacaoMunicipio, value); }
        }

        /// <summary>
        /// Shown only when the logged company's municipality UF has IBGE code 26.
        /// </summary>
        public bool CodigoInformacaoAdicionalUfVisivel => DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge == 26;

        /// <summary>
        /// Shown only when the logged company's municipality UF has IBGE code 29.
        /// </summary>
        public bool CodigoItemIndiceParticipacaoMunicipioVisivel => DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge == 29;

        /// <summary>
        /// False when the list or its selection is null, otherwise the selected item's
        /// InformarManualmente flag.
        /// </summary>
        public bool CestVisivel => ListaCest?.ItemSelecionado?.InformarManualmente ?? false;

        /// <summary>
        /// Replaces the CEST options with the service's results for the given NCM, reusing the
        /// existing list object if there is one. Any exception is shown through HelperException and
        /// leaves the list as the failed step left it.
        /// </summary>
        protected override void BuscarCest(string ncm)
        {
            try
            {
                var retorno = _cestService.BuscarCestPorNcm(ncm);
                ListaCest = ListaCest ?? new Lista<Cest>();
                ListaCest.Limpar();
                ListaCest.Adicionar(retorno);
                // With two or fewer results the first is selected automatically; with more, the
                // selection is left unchanged.
                if (ListaCest.Numero <= 2)
                    ListaCest.PosicionarNoPrimeiro();
                // A new handler is attached on each call, on the same list instance.
                ListaCest.WhenAlterouItemSelecionado.Subscribe(
                    x =>
                        {
                            // An item whose code is the literal "CEST" clears Cest; any other item
                            // copies its code. CestVisivel is raised because it depends on the
                            // selection.
                            Cest = ListaCest.ItemSelecionado.Codigo != "CEST"
                            ? ListaCest.ItemSelecionado.Codigo : string.Empty;
                            RaisePropertyChanged(() => CestVisivel);
                        });
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        public AjusteEInformacaoValorProvenienteDocumentoFiscalDto AjusteEInformacaoValorProvenienteDocumentoFiscal
        {
            get { return GetProperty(() => AjusteEInformacaoValorProvenienteDocumentoFiscal); }
            set { SetProperty(() => AjusteEInformacaoValorProvenienteDocumentoFiscal, value); }
        }

        public string CodigoBeneficioFiscalCreditoPresumido
        {
            get { return GetProperty(() => CodigoBeneficioFiscalCreditoPresumido); }
            set { SetProperty(() => CodigoBeneficioFiscalCreditoPresumido, value); }
        }

        public decimal PercentualCreditoPresumido
        {
            get { return GetProperty(() => PercentualCreditoPresumido); }
            set { SetProperty(() => PercentualCreditoPresumido, value); }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // Subscribed before the collection below exists; the handler acts only when the
            // event's product Id equals this DTO's Id.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<ConsultouProdutoSimilarEvent>(
                @event =>
                    {
                        if(Dto.Id.Equals(@event.ProdutoVinculado.ProdutoServicoEmpresa.Id))
                        {
                            // The collection is null before projection creates it and after
                            // Dispose, so the handler stops there.
                            if (TributacoesEstadual.IsNull()) return;
                            CodigoBeneficioFiscalUf =
                                @event.ProdutoVinculado.ProdutoServicoEmpresa.ProdutoEmpresa.CodigoBeneficioFiscalUf;
                            SistematicaAtacadista =
                                @event.ProdutoVinculado.ProdutoServicoEmpresa.ProdutoEmpresa.SistematicaAtacadista;

                            NCMNBS = @event.ProdutoVinculado.ProdutoServicoEmpresa.NcmNbs;
                            var tributacaoEstadual =
                                @event.ProdutoVinculado.ProdutoServicoEmpresa.ProdutoEmpresa.TributacaoEstadual;
                            // Same add-then-position order as the selection parameter, so the
                            // linked product's taxation can be found by Id.
                            if (TributacoesEstadual.All(x => x.Id != tributacaoEstadual.Id))
                                TributacoesEstadual.Add(tributacaoEstadual);
                            PosicionarTributacaoEstadual(tributacaoEstadual);
                        }
                    });

            base.ProjectedAsViewModel();
            // Built after base.ProjectedAsViewModel, and ListaCest is used without a null check
            // just below.
            TributacoesEstadual = new ObservableCollection<EntityDescricaoDto>(Dto.TributacoesEstaduais);
            PosicionarTributacaoEstadual(Dto.ProdutoEmpresa.TributacaoEstadual);
            // Selects the last CEST option by default; a stored code that matches an option
            // overrides it below.
            ListaCest.PosicionarNoUltimo();
            if (ListaCest.Existe(a => a.Codigo == Dto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria))
            {
                ListaCest.Posicionar(a => a.Codigo == Dto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria);
            }
            // Cest takes the stored code even when no option matches it.
            Cest = Dto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria;
            CodigoBeneficioFiscalUf = Dto.ProdutoEmpresa.CodigoBeneficioFiscalUf;
            SistematicaAtacadista = Dto.ProdutoEmpresa.SistematicaAtacadista;
            CodigoInformacaoAdicionalUf = Dto.ProdutoEmpresa.CodigoInformacaoAdicionalUf;
            CodigoItemIndiceParticipacaoMunicipio = Dto.ProdutoEmpresa.CodigoItemIndiceParticipacaoMunicipio;
            AjusteEInformacaoValorProvenienteDocumentoFiscal = Dto.ProdutoEmpresa.AjusteEInformacaoValorProvenienteDocumentoFiscal;
            CodigoBeneficioFiscalCreditoPresumido = Dto.ProdutoEmpresa.CodigoBeneficioFiscalCreditoPresumido;
            PercentualCreditoPresumido = Dto.ProdutoEmpresa.PercentualCreditoPresumido;
        }

        /// <summary>
        /// Skips empty Ids. Otherwise a new thread blocks on the async service call and stores the
        /// full DTO in the shared static field. It then raises Cest so its validation reruns, and
        /// raises the iMendes parameter. A failed call is swallowed and keeps the earlier static
        /// value.
        /// </summary>
        private void ObterTributacaoEstadualCompleta()
        {
            if (string.IsNullOrEmpty(TributacaoEstadual?.Id)) return;

            new Thread(
                () =>
                    {
                        try
                        {
                            _tributacaoEstadualDto = DadosSistema.GetService().Canal<ITributacaoEstadualModuleService, Task<TributacaoEstadualDto>>(
                               s => s.AtualizarDtoAsync(new TributacaoEstadualDto { Id = TributacaoEstadual.Id })).Result;
                            RaisePropertyChanged(() => Cest);
                            RaisePropertyChanged(() => ConsultarTributacaoEstadualIMendes);
                        }
                        catch (Exception)
                        {
                        }
                    }).Start();
        }

        #region Overrides of TributacaoViewModel

        protected override void PreencherNCMNBS()
        {
            // A stored NcmNbs with a null-object Ncm is swapped for the NCMNBS null object, so the
            // validator above fails it.
            NCMNBS = Dto.NcmNbs.Ncm.Is<NCMDtoNull>() ? (NCMNBSDto)new NCMNBSDtoNull() : Dto.NcmNbs;
        }

        #endregion

        private void PosicionarTributacaoEstadual(EntityDescricaoDto tributacaoEstadualDto)
        {
            // The null-object DTO clears the selection. Otherwise the collection's own instance
            // with the same Id is selected, or null if no entry matches, so callers add the item
            // first.
            TributacaoEstadual = tributacaoEstadualDto.Is<EntityDescricaoDtoNull>()
                ? null
                : TributacoesEstadual.FirstOrDefault(x => x.Id.Equals(tributacaoEstadualDto.Id));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a ProdutoServicoEmpresaDto is left untouched.
            var dtoRef = dto as ProdutoServicoEmpresaDto;
            if (dtoRef == null) return;

            dtoRef.ProdutoEmpresa.TributacaoEstadual = TributacaoEstadual;
            dtoRef.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria = Cest;
            dtoRef.ProdutoEmpresa.CodigoBeneficioFiscalUf = CodigoBeneficioFiscalUf;
            dtoRef.ProdutoEmpresa.SistematicaAtacadista = SistematicaAtacadista;
            dtoRef.ProdutoEmpresa.CodigoInformacaoAdicionalUf = CodigoInformacaoAdicionalUf;
            dtoRef.ProdutoEmpresa.CodigoItemIndiceParticipacaoMunicipio = CodigoItemIndiceParticipacaoMunicipio;
            dtoRef.ProdutoEmpresa.AjusteEInformacaoValorProvenienteDocumentoFiscal = AjusteEInformacaoValorProvenienteDocumentoFiscal;
            dtoRef.ProdutoEmpresa.CodigoBeneficioFiscalCreditoPresumido = CodigoBeneficioFiscalCreditoPresumido;
            dtoRef.ProdutoEmpresa.PercentualCreditoPresumido = PercentualCreditoPresumido;
            // The base class receives the same DTO after these fields are written.
            base.AtualizarDto(ref dtoRef);
        }

        #region Overrides of ViewModelBase

        public override void Dispose()
        {
            // Assumes ProjectedAsViewModel ran, since that is where the subscription is created.
            _disposable.Dispose();
            TributacoesEstadual.Clear();
            // Nulling the collection makes a late similar-product event stop at the handler's null
            // guard.
            TributacoesEstadual = null;
            base.Dispose();
        }

        #endregion
        public ICommand RemoverAjusteEInformacaoValorProvenienteDocumentoFiscalCommand { get; set; }

    }
}
