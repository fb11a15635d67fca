/*
 * Backs the seventh wizard step. ProjectedAsViewModel copies inventory settings from the shared
 * GeradorArquivoSpedFiscalDto into bindable properties, and AtualizarDto writes the user's choices
 * back into a dto before calling the base update. The inventory-motive list holds every
 * MotivoInventarioSpedFiscal value, and its selection-changed handler shows or hides the tax-form
 * change date range. The three valuation booleans act as radio options that are folded into one
 * ValorEscriturarInventario value. ProjectedAsViewModel must run before AtualizarDto, because the
 * motive list only exists after it has run.
 */
using System;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo7ViewModel : ViewModelDtoBase<GeradorArquivoSpedFiscalDto>
    {
        #region PROPRIEDADES

        public bool EscriturarBlocoH { get { return GetProperty(() => EscriturarBlocoH); } set { SetProperty(() => EscriturarBlocoH, value); } }

        public DateTime DataInventario { get { return GetProperty(() => DataInventario); } set { SetProperty(() => DataInventario, value); } }

        public Lista<System.Collections.Generic.KeyValuePair<string, MotivoInventarioSpedFiscal>> MotivosInventario { get { return GetProperty(() => MotivosInventario); } set { SetProperty(() => MotivosInventario, value); } }

        public bool CustoMedio { get { return GetProperty(() => CustoMedio); } set { SetProperty(() => CustoMedio, value); } }

        public bool Custo { get { return GetProperty(() => Custo); } set { SetProperty(() => Custo, value); } }

        public bool Venda { get { return GetProperty(() => Venda); } set { SetProperty(() => Venda, value); } }

        public DateTime DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get { return GetProperty(() => DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria); } set { SetProperty(() => DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria, value); } }

        /// <summary>
        /// Unlike the other setters, this one passes SetProperty a callback that also assigns the
        /// value to Dto.DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria.
        /// </summary>
        public DateTime DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get { return GetProperty(() => DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria); } set { SetProperty(() => DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria, value, () => Dto.DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria = DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria); } }

        public bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado { get { return GetProperty(() =>EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado); } set { SetProperty(() => EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado, value); } }

        public bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria { get { return GetProperty(() => EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria); } set { SetProperty(() => EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria, value); } }

        /// <summary>
        /// Controls whether the tax-form change section is shown; only the motive handler sets it
        /// to Visible, when Inventario is chosen.
        /// </summary>
        public Visibility EscriturarMudancaDeFormaDeTributacaoDaMercadoria { get { return GetProperty(() => EscriturarMudancaDeFormaDeTributacaoDaMercadoria); } set { SetProperty(() => EscriturarMudancaDeFormaDeTributacaoDaMercadoria, value);} }

        public ValorEscriturarInventario ValorEscriturarInventario
        {
            get
            {
                // This value is derived, not stored: Venda wins, then CustoMedio, otherwise Custo.
                // If Venda and CustoMedio are both false, the result is Custo even when Custo is
                // also false, and a true Venda wins over a true CustoMedio.
                return Venda ? ValorEscriturarInventario.Venda : (CustoMedio ? ValorEscriturarInventario.CustoMedioDoInventario : ValorEscriturarInventario.Custo);
            }
        }

        #endregion

        #region CONSTRUTORES

        public Passo7ViewModel(GeradorArquivoSpedFiscalDto dto) : base(dto) { }

        #endregion

        #region METODOS

        public override void ProjectedAsViewModel()
        {
            EscriturarBlocoH = Dto.EscriturarBlocoH;
            // The list is filled with every enum pair and positioned on the dto's motive before
            // the handler is attached, so that positioning cannot run
            // MotivosInventarioOnAlterouItemSelecionadoEvent.
            MotivosInventario = new Lista<System.Collections.Generic.KeyValuePair<string, MotivoInventarioSpedFiscal>>();
            MotivosInventario.Adicionar(HelperEnum.ObterParDeValores<MotivoInventarioSpedFiscal>());
            MotivosInventario.Posicionar(x => x.Value == Dto.MotivoInventarioSpedFiscal);
            MotivosInventario.AlterouItemSelecionadoEvent += MotivosInventarioOnAlterouItemSelecionadoEvent;

            // Only the matching flag is set to true and the others keep their values; a value
            // outside the three cases sets none, and the derived property then reads that as
            // Custo.
            switch (Dto.ValorEscriturarInventario)
            {
                case ValorEscriturarInventario.CustoMedioDoInventario: CustoMedio = true;
                    break;
                case ValorEscriturarInventario.Custo:
                    Custo = true;
                    break;
                case ValorEscriturarInventario.Venda:
                    Venda = true;
                    break;
            }
            // Seeded from the dto's DataFinal, not from the DataInventario field that AtualizarDto
            // writes.
            DataInventario = Dto.DataFinal;

            var mesAtual = DateTime.Now.Month;
            var anoAtual = DateTime.Now.Year;

            // Starts Collapsed whatever motive was positioned above; it changes only when the
            // selection changes later.
            EscriturarMudancaDeFormaDeTributacaoDaMercadoria = Visibility.Collapsed;
            // The default range is the current calendar month; in a leap-year February,
            // DaysInMonth returns 29, so the range runs from day 1 to day 29.
            DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria = new DateTime(anoAtual, mesAtual, 1);
            DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria = new DateTime(anoAtual, mesAtual, DateTime.DaysInMonth(anoAtual, mesAtual));
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria = Dto.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria;
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado = Dto.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado;
        }

        private void MotivosInventarioOnAlterouItemSelecionadoEvent(object sender, System.Collections.Generic.KeyValuePair<string, MotivoInventarioSpedFiscal> keyValuePair)
        {
            // Only MotivoInventarioSpedFiscal.Inventario reveals the section; any other motive
            // hides it again.
            EscriturarMudancaDeFormaDeTributacaoDaMercadoria = keyValuePair.Value == MotivoInventarioSpedFiscal.Inventario ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If dto is not a GeradorArquivoSpedFiscalDto, it is left unchanged and the base
            // update is skipped.
            var t = dto as GeradorArquivoSpedFiscalDto;
            if (HelperObject.IsNull(t))
                return;
            // Requires ProjectedAsViewModel to have created MotivosInventario.
            t.MotivoInventarioSpedFiscal = MotivosInventario.ItemSelecionado.Value;
            t.DataInventario = DataInventario;
            t.EscriturarBlocoH = EscriturarBlocoH;
            // Writes the value folded from the three valuation booleans.
            t.ValorEscriturarInventario = ValorEscriturarInventario;
            t.DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria = DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria;
            t.DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria = DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria;
            t.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria = EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria;
            t.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado = EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado;
            base.AtualizarDto(ref t);
        }

        #endregion
    }
}
