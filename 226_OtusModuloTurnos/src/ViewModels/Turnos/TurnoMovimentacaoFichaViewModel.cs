/*
 * Edits a single TurnoLancamentoDto in a detail form. Projection fills bindable fields from the
 * DTO and loads two selection lists, one for origins of manual entries and one for receipt species
 * offered for sangria, positioning each list on the code stored in the DTO. A handler on the
 * origin list keeps OrigemLancamento in step with the user's choice. AtualizarDto copies the
 * screen values back into the DTO being saved before handing it to the base. Dispose detaches the
 * handler.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoMovimentacaoFichaViewModel : FichaManutencaoDetalheBase<TurnoLancamentoDto>
    {
        #region [ Construtores ]

        public TurnoMovimentacaoFichaViewModel(TurnoLancamentoDto baseDto)
            : base(baseDto)
        {
        }

        #endregion
        #region [ Métodos ]

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            // DateTime.MinValue, the default for an unset DateTime, counts as no date, so a new
            // entry opens with the current time while a stored time is kept as is.
            DataHora = Dto.DataHora == System.DateTime.MinValue ? System.DateTime.Now : Dto.DataHora;
            Observacao = Dto.Observacao;
            Valor = Dto.Valor;

            OrigemLancamento = Dto.OrigemLancamento;
            OrigensLancamento = new Lista<OrigemLancamentoTurnoDto>();
            OrigensLancamento.Adicionar(OrigemLancamentoTurnoProjection.ProjectedAsCollectionDto(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoParaLancamentoManual()));
            // The selection is matched by Codigo rather than by reference, because the list holds
            // freshly projected DTOs.
            OrigensLancamento.Posicionar(x=> x.Codigo == Dto.OrigemLancamento.Codigo);
            OrigensLancamento.AlterouItemSelecionadoEvent -= OrigensLancamentoAlterouItemSelecionadoEvent;
            // Removing the handler before adding it means that a repeated projection still leaves
            // only one subscription.
            OrigensLancamento.AlterouItemSelecionadoEvent += OrigensLancamentoAlterouItemSelecionadoEvent;

            var especies = EspecieRecebimentoValueObjectService.ObterEspeciesRecebimentoParaSangria();
            var especiesDto = EspecieRecebimentoProjection.ProjectedAsCollectionDto(especies);
            Especie = new Lista<EspecieRecebimentoDto>();
            Especie.Adicionar(especiesDto);
            // The list of species is rebuilt on every projection and positioned on the species
            // code already stored in the DTO.
            Especie.Posicionar(x => x.Codigo == Dto.Especie.Codigo);
        }

        private void OrigensLancamentoAlterouItemSelecionadoEvent(object sender, OrigemLancamentoTurnoDto e)
        {
            // A null selection is ignored, so the last chosen origin is kept.
            if (HelperObject.IsNull(e))
            {
                return;
            }

            OrigemLancamento = e;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            //Manipular dto para salvar - passar os dados da tela para o Dto
            var dtoParaSalvar = dto as TurnoLancamentoDto;

            // If the DTO passed in is not a TurnoLancamentoDto, the method returns without copying
            // anything and without calling the base.
            if (HelperObject.IsNull(dtoParaSalvar))
            {
                return;
            }

            // A Codigo of 0 means no origin has been taken yet, so the list's current selection is
            // used instead.
            if(OrigemLancamento.Codigo == 0)
            {
                OrigemLancamento = OrigensLancamento.ItemSelecionado;
            }

            dtoParaSalvar.Ativo = Ativo;
            dtoParaSalvar.DataHora = DataHora;
            // Species are saved from the list's selected item, because the screen does not keep a
            // separate Especie field.
            dtoParaSalvar.Especie = Especie.ItemSelecionado;
            dtoParaSalvar.Observacao = Observacao;
            dtoParaSalvar.OrigemLancamento = OrigemLancamento;
            dtoParaSalvar.Valor = Valor;

            // The cast reference is passed on, so the base works on the same object that was just
            // filled.
            base.AtualizarDto(ref dtoParaSalvar);
        }

        #endregion
        #region [ Propriedades ]

        public decimal Valor {

            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }

        }

        public OrigemLancamentoTurnoDto OrigemLancamento {

            get { return GetProperty(() => OrigemLancamento); }
            set { SetProperty(() => OrigemLancamento, value); }

        }

        public Lista<OrigemLancamentoTurnoDto> OrigensLancamento {

            get { return GetProperty(() => OrigensLancamento); }
            set { SetProperty(() => OrigensLancamento, value); }

        }

        public string Observacao {

            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }

        }

        public Lista<EspecieRecebimentoDto> Especie {

            get { return GetProperty(() => Especie); }
            set { SetProperty(() => Especie, value); }

        }

        public System.DateTime DataHora {

            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }

        }

        /// <summary>
        /// This value is computed on every read from the current origin and is true only for codes
        /// 4 and 5.
        /// </summary>
        public bool PodeAtualizar { get {

            return OrigemLancamento.Codigo == 4 || OrigemLancamento.Codigo == 5;
        } }

        public override void Dispose()
        {
            base.Dispose();
            // Detaching the handler lets the origin list stop holding a reference to this view
            // model.
            OrigensLancamento.AlterouItemSelecionadoEvent -= OrigensLancamentoAlterouItemSelecionadoEvent;
        }

        #endregion
    }
}
