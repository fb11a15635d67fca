/*
 * Builds the items shown on a rental map from LocacaoDto records. LocacaoMapaViewModel copies
 * dates, descriptions, a tooltip, an id and situation-derived flags out of one DTO when it is
 * constructed. The reserved and rented subclasses add only a Cor looked up by a fixed situation
 * code. LocacoesAgrupadasViewModel is a separate holder of an object id and a description, created
 * through Criar and filled with setters that return copies.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;

namespace Otus.Modulo.Locacoes.ViewModels.MapaLocacoes
{
    public class LocacaoAlugadoViewModel : LocacaoMapaViewModel
    {
        public LocacaoAlugadoViewModel(LocacaoDto locacao)
            : base(locacao)
        {
        }

        /// <summary>
        /// Looked up again on every read from SituacoesLocacoes with code 2, the same code the base
        /// constructor tests for a late return.
        /// </summary>
        public string Cor
        {
            get { return SituacoesLocacoes.ObterPorCodigo(2).Cor; }
        }
    }

    public class LocacaoReservadoViewModel : LocacaoMapaViewModel
    {
        public LocacaoReservadoViewModel(LocacaoDto locacao)
            : base(locacao)
        {
        }

        /// <summary>
        /// Looked up again on every read with code 1, the code the base constructor tests for a
        /// late start.
        /// </summary>
        public string Cor
        {
            get { return SituacoesLocacoes.ObterPorCodigo(1).Cor; }
        }
    }

    public class LocacoesAgrupadasViewModel
    {
        private LocacoesAgrupadasViewModel()
        {
        }

        private LocacoesAgrupadasViewModel(string objetoId, string descricaoLocacao)
        {
            DescricaoLocacao = descricaoLocacao;
            ObjetoId = objetoId;
        }

        /// <summary>
        /// Copies the two current values into a new instance, so later changes to either object
        /// don't reach the other.
        /// </summary>
        protected LocacoesAgrupadasViewModel Build()
        {
            return new LocacoesAgrupadasViewModel(ObjetoId, DescricaoLocacao);
        }

        /// <summary>
        /// The only way to get an instance from outside, since both constructors are private; both
        /// values start null.
        /// </summary>
        public static LocacoesAgrupadasViewModel Criar()
        {
            return new LocacoesAgrupadasViewModel();
        }

        public string DescricaoLocacao { get; set; }
        public string ObjetoId { get; set; }

        /// <summary>
        /// Changes this instance and returns a fresh copy holding both current values. In
        /// Criar().ComObjetoId("a").ComDescricaoLocacao("b"), the second call fills the copy, and
        /// the final result carries both values.
        /// </summary>
        public LocacoesAgrupadasViewModel ComObjetoId(string objetoId)
        {
            ObjetoId = objetoId;
            return Build();
        }

        public LocacoesAgrupadasViewModel ComDescricaoLocacao(string descricao)
        {
            DescricaoLocacao = descricao;
            return Build();
        }
    }

    public class LocacaoMapaViewModel : BindableBase
    {
        /// <summary>
        /// Every value is computed once here. A null SituacaoLocacao, ObjetoLocacao, Pessoa or
        /// Pessoa.Nome throws NullReferenceException, and nothing is recomputed when the DTO or the
        /// clock changes later.
        /// </summary>
        public LocacaoMapaViewModel(LocacaoDto locacao)
        {
            DataInicial = locacao.DataInicialLocacao;
            DataFinal = locacao.DataFinalLocacao;

            CodigoCorLocacao = locacao.SituacaoLocacao.Codigo;

            // Formatting with "{0}" yields the description text, or an empty string when the
            // description is null.
            DescricaoLocacao =
                string.Format("{0}",
                    locacao.ObjetoLocacao.Descricao);

            // Produces two lines joined by \n, with each date rendered in the current culture's
            // default format.
            ToolTip = string.Format("Data incial: {0}\n", locacao.DataInicialLocacao) +
                      string.Format("Data final: {0}", locacao.DataFinalLocacao);


            TextoCompromissoSelecionado = string.Format("{0}", locacao.Pessoa.Nome.ToUpper());

            // A DTO whose id the helper reports as empty gets a newly generated id instead.
            Id = DevExpress.XtraPrinting.Native.Helper.IsEmpty(locacao.Id) ? MelriRa.Domain.Core.HelperObjectId.GenerateId() : locacao.Id;
            ObjetoId = locacao.ObjetoLocacao.Id;
            Locacao = locacao;

            // True only for situation code 2 whose end timestamp has already passed, for example a
            // code 2 rental that ended yesterday at 18:00.
            DevolucaoLocacaoAtrasada = locacao.SituacaoLocacao.Codigo.Equals(2)
                                               &&
                                               locacao.DataFinalLocacao < DateTime.Now;

            // Compares the full timestamp, so a code 1 rental starting today at 08:00 already
            // counts as late at 09:00.
            InicioLocacaoAtrasada = locacao.SituacaoLocacao.Codigo.Equals(1)
                                              &&
                                              locacao.DataInicialLocacao < DateTime.Now;

            // Compares dates only, so a code 1 or 2 rental starting today at 23:00 is already true
            // at 08:00 the same day; DevolveHoje applies the same rule to the end date.
            IniciaLocacaoHoje = (locacao.SituacaoLocacao.Codigo.Equals(1)
                                  || locacao.SituacaoLocacao.Codigo.Equals(2))
                                 && locacao.DataInicialLocacao.Date.Equals(DateTime.Now.Date);

            DevolveHoje = (locacao.SituacaoLocacao.Codigo.Equals(1)
                            || locacao.SituacaoLocacao.Codigo.Equals(2))
                           && locacao.DataFinalLocacao.Date.Equals(DateTime.Now.Date);

            AllDay = false;
        }

        /// <summary>
        /// DevExpress BindableBase's GetProperty and SetProperty store each value under the
        /// property name taken from the expression, and raise PropertyChanged when a set changes
        /// the value.
        /// </summary>
        public bool DevolucaoLocacaoAtrasada
        {
            get { return GetProperty(() => DevolucaoLocacaoAtrasada); }
            set { SetProperty(() => DevolucaoLocacaoAtrasada, value); }
        }

        public bool AllDay
        {
            get { return GetProperty(() => AllDay); }
            set { SetProperty(() => AllDay, value); }
        }

        public bool IniciaLocacaoHoje
        {
            get { return GetProperty(() => IniciaLocacaoHoje); }
            set { SetProperty(() => IniciaLocacaoHoje, value); }
        }

        public bool DevolveHoje
        {
            get { return GetProperty(() => DevolveHoje); }
            set { SetProperty(() => DevolveHoje, value); }
        }

        public bool DevolucaoAtrasada
        {
            get { return GetProperty(() => DevolucaoAtrasada); }
            set { SetProperty(() => DevolucaoAtrasada, value); }
        }

        public bool InicioLocacaoAtrasada
        {
            get { return GetProperty(() => InicioLocacaoAtrasada); }
            set { SetProperty(() => InicioLocacaoAtrasada, value); }
        }

        public string TextoCompromissoSelecionado
        {
            get { return GetProperty(() => TextoCompromissoSelecionado); }
            set { SetProperty(() => TextoCompromissoSelecionado, value); }
        }

        public int CodigoCorLocacao
        {
            get { return GetProperty(() => CodigoCorLocacao); }
            set { SetProperty(() => CodigoCorLocacao, value); }
        }

        /// <summary>
        /// A plain auto-property, so assigning Id after construction raises no change notification;
        /// the same holds for Locacao.
        /// </summary>
        public object Id { get; set; }

        public string ToolTip
        {
            get { return GetProperty(() => ToolTip); }
            set { SetProperty(() => ToolTip, value); }
        }

        public string DescricaoLocacao
        {
            get { return GetProperty(() => DescricaoLocacao); }
            set { SetProperty(() => DescricaoLocacao, value); }
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public string ObjetoId
        {
            get { return GetProperty(() => ObjetoId); }
            set { SetProperty(() => ObjetoId, value); }
        }

        public LocacaoDto Locacao { get; set; }

        public DevExpress.Mvvm.ICommand<object> NavegarRestauranteCommand { get; set; }

        public DevExpress.Mvvm.ICommand<object> EmitirConferenciaCommand { get; set; }

        public DevExpress.Mvvm.ICommand<object> EmitirDocumentoFiscalCommand { get; set; }

        public DevExpress.Mvvm.ICommand<object> EmitirPreviewConferenciaCommand { get; set; }
    }
}
