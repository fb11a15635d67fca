/*
 * View model for a movement document that carries a forecast date, a term in days and two
 * selectable indicator lists. DiasPrazo and DataHoraPrevisao feed each other through their setter
 * callbacks, so editing either one recomputes the other from DataHoraEmissao. ProjectedAsViewModel
 * must run first: it builds both indicator lists, places them on the values held by the DTO and
 * writes each new selection back to the DTO. AtualizarDto and Dispose then work on those lists,
 * and changing the person repositions both lists by the person's data.
 */
using System;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.Models;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class DocumentoAuxiliarPrevisaoViewModel : DocumentoAuxiliarViewModel
    {
        protected DocumentoAuxiliarPrevisaoViewModel()
        {
        }

        protected DocumentoAuxiliarPrevisaoViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {

        }

        /// <summary>
        /// Term in days from the emission date; setting it calls CalcularDataHoraPrevisao.
        /// </summary>
        public int DiasPrazo
        {
            get
            {
                return GetProperty(() => this.DiasPrazo);
            }

            set
            {
                SetProperty(() => this.DiasPrazo, value, CalcularDataHoraPrevisao);
            }
        }

        /// <summary>
        /// Forecast date and time; setting it calls CalcularDiasPrazo, so the two values stay in
        /// step.
        /// </summary>
        public DateTime DataHoraPrevisao
        {
            get { return GetProperty(() => this.DataHoraPrevisao); }
            set
            {
                SetProperty(() => this.DataHoraPrevisao, value, CalcularDiasPrazo);
            }
        }

        public Lista<CodigoDescricaoDto> IndicadoresOperacao { get; set; }

        public Lista<CodigoDescricaoDto> IndicadoresPresencaComprador
        {
            get { return GetProperty(() => this.IndicadoresPresencaComprador); }
            set { SetProperty(() => this.IndicadoresPresencaComprador, value); }
        }

        /// <summary>
        /// Takes the day from emission plus the term but keeps the current forecast time. For
        /// example, emission on 10 Mar at 23:00 with a term of 5 and a forecast time of 09:00 gives
        /// 15 Mar at 09:00.
        /// </summary>
        protected virtual void CalcularDataHoraPrevisao()
        {
            var soma = DataHoraEmissao.AddDays(DiasPrazo);
            DataHoraPrevisao = new DateTime(soma.Year, soma.Month, soma.Day, DataHoraPrevisao.Hour, DataHoraPrevisao.Minute, DataHoraPrevisao.Second);
        }

        /// <summary>
        /// Counts whole days between the two dates and ignores the time of day, so 10 Mar 23:00 to
        /// 15 Mar 09:00 gives 5. A forecast before the emission gives a negative term.
        /// </summary>
        protected virtual void CalcularDiasPrazo()
        {
            DiasPrazo = (DataHoraPrevisao.Date - DataHoraEmissao.Date).Days;
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            IndicadoresOperacao = new Lista<CodigoDescricaoDto>();
            var listaIndicadorOperacao = CodigoDescricaoProjection.ProjectedAsCollectionDto(MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.IndicadoresOperacaoConsumidorFinal.Dados);
            IndicadoresOperacao.Adicionar(listaIndicadorOperacao);
            IndicadoresOperacao.Posicionar(x => x.Codigo == MovimentacaoDto.IndicadorOperacao.Codigo);
            IndicadoresOperacao.WhenAlterouItemSelecionado.Subscribe(x => MovimentacaoDto.IndicadorOperacao = x);

            // Only presence entries that implement INotaFiscalEletronica are offered; they are
            // cast to CodigoDescricao before projection.
            var listaIndicadorPresencaComprador = CodigoDescricaoProjection.ProjectedAsCollectionDto(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.IndicadoresPresencaComprador.Dados.OfType<INotaFiscalEletronica>().Cast<CodigoDescricao>());
            var movimentacaoDto = (MovimentacaoDto)Dto;
            IndicadoresPresencaComprador = new Lista<CodigoDescricaoDto>();
            IndicadoresPresencaComprador.Adicionar(listaIndicadorPresencaComprador);
            IndicadoresPresencaComprador.Posicionar(x => x.Codigo == movimentacaoDto.IndicadorPresencaComprador.Codigo);
            IndicadoresPresencaComprador.WhenAlterouItemSelecionado.Subscribe(x => movimentacaoDto.IndicadorPresencaComprador = x);

            // Loads the stored forecast last, so that when the value changes the setter callback
            // derives DiasPrazo from it.
            DataHoraPrevisao = MovimentacaoDto.DataHoraPrevisao;
        }

        /// <summary>
        /// Chooses the operation indicator from the new person: the first item for the null person,
        /// the person's own indicator when it has a description, code 1 for classifications 6, 7 or
        /// 8 when Estrangeiro is not exactly an EstrangeiroDto, and code 0 otherwise. It then
        /// updates the presence indicator before calling the base.
        /// </summary>
        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoa)
        {
            if (IndicadoresOperacao.IsNotNull())
            {
                if (pessoa.Is<PessoaDtoNull>())
                    IndicadoresOperacao.PosicionarNoPrimeiro();
                else if (!pessoa.IndicadorOperacao.Descricao.IsNullOrEmpty())
                    IndicadoresOperacao.Posicionar(x => x.Codigo == pessoa.IndicadorOperacao.Codigo);
                else if (!pessoa.Estrangeiro.IsExactlyObject<EstrangeiroDto>() && (pessoa.Classificacao.Codigo == 6 || pessoa.Classificacao.Codigo == 7 || pessoa.Classificacao.Codigo == 8))
                    IndicadoresOperacao.Posicionar(x => x.Codigo == 1);
                else
                    IndicadoresOperacao.Posicionar(x => x.Codigo == 0);
            }

            AtualizarIndicadorPresencaComprador(pessoa);

            base.CallBackSetPropriedadePessoa(pessoa);
        }

        /// <summary>
        /// Rules are checked in order and the first match wins. A current code of 5 is never
        /// overwritten. E-commerce emitters get 2, and NaoPresencialOutros gets 9.
        /// </summary>
        public void AtualizarIndicadorPresencaComprador(PessoaDto pessoa)
        {
            var op = (MovimentacaoDto) Dto;

            if (IndicadoresPresencaComprador.IsNull())
                return;

            if (op.IndicadorPresencaComprador.Codigo == 5)
                return;

            if (op.Empresa.Juridica?.Emitente?.IsEcommerce == true)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 2);
                return;
            }

            if (op.Empresa.Juridica?.Emitente?.NaoPresencialOutros == true)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 9);
                return;
            }

            // Compares state abbreviations after null propagation. A person in one state and a
            // company in another gives 9; if both sides are null they count as equal, which gives
            // 1.
            if (pessoa.EnderecoPrincipal?.Municipio?.UF?.Sigla != op.Empresa.EnderecoPrincipal?.Municipio?.UF?.Sigla)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 9);
                return;
            }

            IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 1);
        }


        /// <summary>
        /// Does nothing when dto is not a MovimentacaoDto. Otherwise it copies the forecast and
        /// both current selections before the base runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var opDto = dto as MovimentacaoDto;

            if (opDto.IsNull())
                return;

            opDto.DataHoraPrevisao = DataHoraPrevisao;
            opDto.IndicadorOperacao = IndicadoresOperacao.ItemSelecionado;
            opDto.IndicadorPresencaComprador = IndicadoresPresencaComprador.ItemSelecionado;

            base.AtualizarDto(ref opDto);
        }

        public override void Dispose()
        {
            IndicadoresOperacao.Dispose();
            IndicadoresPresencaComprador.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// True if the user may run the function for any of the three profile types, or if
        /// additional module 24 is present.
        /// </summary>
        public bool MostrarTabelaPreco => DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(24);
    }
}
