/*
 * Edits the tax-reform data of a ProdutoServicoEmpresaDto: an IBS/CBS classification, an IS
 * classification and an IBS/CBS operation indicator. ProjectedAsViewModel must run first, because
 * it subscribes to ConsultouProdutoSimilarEvent, builds the selectable lists from the DTO and
 * restores the IBS/CBS selection. AtualizarDto later writes the selections back, and Dispose
 * releases the subscription and the lists. Choices made in lookup views arrive through the
 * CommandParameter callbacks. Choosing an IBS/CBS or IS item also loads its full DTO on a
 * background thread into a static field, which the matching IMendes query parameter reads.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.Events;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria
{
    public class ReformaTributariaViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// This field is static, so every instance shares it: it holds the last full IBS/CBS DTO
        /// loaded by any instance.
        /// </summary>
        private static TributacaoIbsCbsDto _tributacaoIbsCbsDto;
        private static TributacaoIsDto _tributacaoIsDto;
        /// <summary>
        /// Each constructor sets this, so it points at the most recently built instance; the static
        /// ValidarTributacaoIbsCbs reads it to learn whether the product is a service.
        /// </summary>
        private static ReformaTributariaViewModel _instanciaAtual;

        public ReformaTributariaViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto) 
            : base(produtoServicoEmpresaDto)
        {
            _instanciaAtual = this;
            RemoverIndicadorOperacaoIbsCbsCommand = new DelegateCommand(RemoverIndicadorOperacao, PodeRemoverIndicadorOperacao);
        }

        /// <summary>
        /// This passes the current indicator to HelperObject.IsExactlyObject.
        /// RemoverIndicadorOperacao sets an IndicadorOperacaoIbsCbsDtoNull object rather than null,
        /// so after a removal that object is what this check sees.
        /// </summary>
        public bool PodeRemoverIndicadorOperacao()
        {
            return HelperObject.IsExactlyObject<IndicadorOperacaoIbsCbsDto>(IndicadorOperacaoIbsCbs);
        }

        public void RemoverIndicadorOperacao()
        {
            IndicadorOperacaoIbsCbs = new IndicadorOperacaoIbsCbsDtoNull();
        }

        [CustomValidation(typeof(ReformaTributariaViewModel), "ValidarTributacaoIbsCbs", ErrorMessage = "O campo 'Tributaçãoo IBS/CBS' é obrigatório.")]
        public EntityDescricaoDto TributacaoIbsCbs
        {
            get
            {
                return GetProperty(() => TributacaoIbsCbs);
            }
            set
            {
                SetProperty(() => TributacaoIbsCbs, value, ObterIbsCbsCompleto);
            }
        }

        public static ValidationResult ValidarTributacaoIbsCbs(object value, ValidationContext context)
        {
            // A service needs no IBS/CBS classification. The check reads the static
            // _instanciaAtual, so it follows whichever instance was constructed last.
            if (_instanciaAtual != null && _instanciaAtual.IsServico)
            {
                return ValidationResult.Success;
            }

            var ibsCbs = value as EntityDescricaoDto;
            if (!string.IsNullOrEmpty(ibsCbs?.Id))
            {
                return ValidationResult.Success;
            }
            // The empty message lets DataAnnotations substitute the attribute's ErrorMessage. For
            // example, a product with no selection gives ibsCbs?.Id as null and fails, and a
            // selection with a non-empty Id passes.
            return new ValidationResult(string.Empty);
        }

        private void ObterIbsCbsCompleto()
        {
            // A cleared selection or an empty Id leaves the cached _tributacaoIbsCbsDto as it was.
            if (string.IsNullOrEmpty(TributacaoIbsCbs?.Id))
            {
                return;
            }
            // The service call blocks on .Result, so it runs on its own thread and the property
            // setter does not wait for it. TributacaoIbsCbs.Id is read when the thread runs, not
            // when the thread is created.
            var t = new System.Threading.Thread(() =>
            {
                try
                {
                    _tributacaoIbsCbsDto =
                        DadosSistema.GetService()
                            .Canal<ITributacaoIbsCbsModuleService, Task<TributacaoIbsCbsDto>>(s => s.AtualizarDtoAsync(new TributacaoIbsCbsDto {Id = TributacaoIbsCbs.Id})).Result;
                    // This notification makes bindings re-read ConsultarTributacaoIbsCbsIMendes,
                    // whose getter then picks up the new Id. If the call throws, the exception is
                    // caught and ignored, and neither the field nor the notification changes.
                    RaisePropertyChanged(() => ConsultarTributacaoIbsCbsIMendes);
                }
                catch (Exception)
                {
                }
            });
            t.Start();
        }

        public ISelecaoCommandParameter ConsultarTributacaoIbsCbsIMendes
        {
            get
            {
                // Each read builds a new parameter object, and its callback does nothing. The
                // reference stays null until a background load has succeeded.
                var selecao =
                    new SelecaoCommandParameter<SaneamentoGradePeriodoDto>("ConsultarTributacaoIbsCbsIMendesFichaView",
                        (dto) => { });
                selecao.AdicionarParametro("TributacaoIbsCbsReferencia", _tributacaoIbsCbsDto?.Id);
                return selecao;
            }
        }

        public EntityDescricaoDto TributacaoIs
        {
            get
            {
                return GetProperty(() => TributacaoIs);
            }
            set
            {
                SetProperty(() => TributacaoIs, value, ObterIsCompleto);
            }
        }

        private void ObterIsCompleto()
        {
            // This works like ObterIbsCbsCompleto for IS: an empty selection keeps the cached
            // _tributacaoIsDto, and the load runs off the calling thread with its exceptions
            // ignored.
            if (string.IsNullOrEmpty(TributacaoIs?.Id))
            {
                return;
            }
            var t = new System.Threading.Thread(() =>
            {
                try
                {
                    _tributacaoIsDto =
                        DadosSistema.GetService()
                            .Canal<ITributacaoIsModuleService, Task<TributacaoIsDto>>(s => s.AtualizarDtoAsync(new TributacaoIsDto() { Id = TributacaoIs.Id })).Result;
                    RaisePropertyChanged(() => ConsultarTributacaoIsIMendes);
                }
                catch (Exception)
                {
                }
            });
            t.Start();
        }

        public ISelecaoCommandParameter ConsultarTributacaoIsIMendes
        {
            get
            {
                // The parameter is built the same way as ConsultarTributacaoIbsCbsIMendes, but
                // keyed TributacaoIsReferencia and fed from the cached IS DTO.
                var selecao =
                    new SelecaoCommandParameter<SaneamentoGradePeriodoDto>("ConsultarTributacaoIsIMendesFichaView",
                        (dto) => { });
                selecao.AdicionarParametro("TributacaoIsReferencia", _tributacaoIsDto?.Id);
                return selecao;
            }
        }

        public SelecaoCommandParameter<TributacaoIbsCbsDto> TributacaoIbsCbsCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TributacaoIbsCbsDto>("TributacaoIbsCbsListaView",
                    (ibsCbs) =>
                    {
                        var tributacaoIbsCbsDto = new EntityDescricaoDto()
                        {
                            Id = ibsCbs.Id,
                            Descricao = ibsCbs.Descricao,
                            Ativo = ibsCbs.Ativo,
                            DataInclusao = ibsCbs.DataInclusao,
                            ToText = ibsCbs.ToText,
                            Versao = ibsCbs.Versao,
                        };
                        // The item is added only when no list entry has this Id. PosicionarIbsCbs
                        // then selects by Id, so if an entry already existed, that entry becomes
                        // the selection instead of the new copy.
                        if (ListaTributacaoIbsCbs.All(x => x.Id != ibsCbs.Id))
                        {
                            ListaTributacaoIbsCbs.Add(tributacaoIbsCbsDto);
                        }
                        PosicionarIbsCbs(tributacaoIbsCbsDto);
                    });
            }
        }
        public ObservableCollection<EntityDescricaoDto> ListaTributacaoIbsCbs { get; protected set; }

        private void PosicionarIbsCbs(EntityDescricaoDto tributacaoIbsCbsDto)
        {
            // An EntityDescricaoDtoNull clears the selection to null. Otherwise the first list
            // entry with the same Id is chosen, and that is also null when nothing matches.
            TributacaoIbsCbs = HelperObject.Is<EntityDescricaoDtoNull>(tributacaoIbsCbsDto)
                ? null
                : ListaTributacaoIbsCbs.FirstOrDefault(x => x.Id.Equals(tributacaoIbsCbsDto.Id));
        }

        public SelecaoCommandParameter<TributacaoIsDto> TributacaoIsCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TributacaoIsDto>("TributacaoIsListaView",
                    (tributacaoIs) =>
                    {
                        var tributacaoIsDto = new EntityDescricaoDto()
                        {
                            Id = tributacaoIs.Id,
                            Descricao = tributacaoIs.Descricao,
                            Ativo = tributacaoIs.Ativo,
                            DataInclusao = tributacaoIs.DataInclusao,
                            ToText = tributacaoIs.ToText,
                            Versao = tributacaoIs.Versao,
                        };
                        if (ListaTributacaoIs.All(x => x.Id != tributacaoIs.Id))
                        {
                            ListaTributacaoIs.Add(tributacaoIsDto);
                        }
                        PosicionarIs(tributacaoIsDto);
                    });
            }
        }
        public ObservableCollection<EntityDescricaoDto> ListaTributacaoIs { get; protected set; }

        private void PosicionarIs(EntityDescricaoDto tributacaoIsDto)
        {
            // Unlike PosicionarIbsCbs, the null-object case keeps an EntityDescricaoDtoNull as the
            // selection rather than null.
            TributacaoIs = HelperObject.Is<EntityDescricaoDtoNull>(tributacaoIsDto)
                ? new EntityDescricaoDtoNull()
                : ListaTributacaoIs.FirstOrDefault(x => x.Id.Equals(tributacaoIsDto.Id));
        }

        public virtual SelecaoCommandParameter<IndicadorOperacaoIbsCbsDto> IndicadorOperacaoIbsCbsCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IndicadorOperacaoIbsCbsDto>("IndicadorOperacaoIbsCbsListaView",
                    dto =>
                    {
                        IndicadorOperacaoIbsCbs = dto;
                    });
            }
        }

        public IndicadorOperacaoIbsCbsDto IndicadorOperacaoIbsCbs
        {
            get
            {
                return GetProperty(() => IndicadorOperacaoIbsCbs);
            }
            set
            {
                // IndicadorOperacaoIbsCbsToText is derived from the indicator, so its change is
                // raised together with the indicator's.
                SetProperty(() => IndicadorOperacaoIbsCbs, value, () =>
                {
                    RaisePropertyChanged(() => IndicadorOperacaoIbsCbsToText);
                });
            }
        }
        
        public string IndicadorOperacaoIbsCbsToText
        {
            get
            {
                if(IndicadorOperacaoIbsCbs != null && IndicadorOperacaoIbsCbs != new IndicadorOperacaoIbsCbsDtoNull())
                {
                    return IndicadorOperacaoIbsCbs.ToText;
                }
                return string.Empty;
            }
        }

        public bool IsServico
        {
            // ValidarTributacaoIbsCbs reads this through _instanciaAtual; it requires
            // Dto.ProdutoServico to be non-null.
            get { return Dto.ProdutoServico.Tipo == TipoProdutoServico.Servico; }
        }

        #region Metodos Base

        private IDisposable _disposable;

        public override void ProjectedAsViewModel()
        {
            // The subscription is made before the lists exist, and Dispose sets them to null,
            // which is why the handler checks for a null list.
            _disposable = DadosSistema.GetEventPublisher()
                .GetEvent<ConsultouProdutoSimilarEvent>(@event =>
                {
                    // Only events about this same ProdutoServicoEmpresa, matched by Id, are
                    // applied. The linked product's IBS/CBS classification is added to the list if
                    // its Id is new, then selected, and through the setter this also starts its
                    // full load.
                    if (Dto.Id.Equals(@event.ProdutoVinculado.ProdutoServicoEmpresa.Id))
                    {
                        if (HelperObject.IsNull(ListaTributacaoIbsCbs))
                        {
                            return;
                        }
                        var tributacaoIbsCbs =
                            @event.ProdutoVinculado.ProdutoServicoEmpresa.TributacaoIbsCbs;
                        if (ListaTributacaoIbsCbs.All(x => x.Id != tributacaoIbsCbs.Id))
                        {
                            ListaTributacaoIbsCbs.Add(tributacaoIbsCbs);
                        }
                        PosicionarIbsCbs(tributacaoIbsCbs);
                    }
                });
            // The lists are copies, so later additions from lookups or events do not change
            // Dto.TributacoesIbsCbs or Dto.TributacoesIs.
            ListaTributacaoIbsCbs = new ObservableCollection<EntityDescricaoDto>(Dto.TributacoesIbsCbs);
            ListaTributacaoIs = new ObservableCollection<EntityDescricaoDto>(Dto.TributacoesIs);
            IndicadorOperacaoIbsCbs = Dto.ProdutoServico?.Servico?.IndicadorOperacaoIbsCbs ?? new IndicadorOperacaoIbsCbsDtoNull();
            // This restores the saved IBS/CBS selection by matching its Id in the new list, and
            // setting it also triggers ObterIbsCbsCompleto.
            PosicionarIbsCbs(Dto.TributacaoIbsCbs);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var produtoServicoEmpresaDto =dto as ProdutoServicoEmpresaDto;
            if (produtoServicoEmpresaDto == null)
            {
                return;
            }
            // Cleared selections are written as EntityDescricaoDtoNull objects rather than null.
            // The target's ProdutoEmpresa and ProdutoServico.Servico must be non-null.
            produtoServicoEmpresaDto.TributacaoIbsCbs = TributacaoIbsCbs ?? new EntityDescricaoDtoNull();
            produtoServicoEmpresaDto.ProdutoEmpresa.TributacaoIs = TributacaoIs ?? new EntityDescricaoDtoNull();
            produtoServicoEmpresaDto.ProdutoServico.Servico.IndicadorOperacaoIbsCbs = IndicadorOperacaoIbsCbs;

            base.AtualizarDto(ref produtoServicoEmpresaDto);
        }

        public override void Dispose()
        {
            // The subscription is released first, so no event can refill lists while they are
            // being cleared. _disposable exists only after ProjectedAsViewModel has run.
            _disposable.Dispose();

            ListaTributacaoIbsCbs.Clear();
            ListaTributacaoIbsCbs = null;

            ListaTributacaoIs.Clear();
            ListaTributacaoIs = null;
            base.Dispose();
        }
        #endregion
        
        public DelegateCommand RemoverIndicadorOperacaoIbsCbsCommand { get; set; }
    }
}
