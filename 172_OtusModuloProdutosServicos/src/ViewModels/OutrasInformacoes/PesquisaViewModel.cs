/*
 * Base for tabs that search a product's data over a date range; it holds the service, the two
 * dates, the search command and the result list. Subclasses supply Pesquisar, which fills Itens,
 * and projection seeds the dates so the command is usable at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Shared.Contracts;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public abstract class PesquisaViewModel<T> : ViewModelBase<ProdutoServicoEmpresaDto>
    {
        protected readonly IWService Service;

        protected PesquisaViewModel(ProdutoServicoEmpresaDto dto, IWService service) : base(dto)
        {
            Service = service;
            // The command is enabled only while PodePesquisar holds, and subclasses may override
            // that check.
            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
        }

        protected virtual bool PodePesquisar()
        {
            // Equal dates pass, so a one-day range can be searched.
            return DataInicial <= DataFinal;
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
        public ICommand PesquisarCommand { get; set; }

        public IEnumerable<T> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        protected abstract void Pesquisar();

        public override void ProjectedAsViewModel()
        {
            // Month and year both come from one month before now, so in January this yields
            // December of the previous year; the range then runs from day 1 to that month's last
            // day, e.g. 28 or 29 for February.
            var mesAtual = DateTime.Now.AddMonths(-1).Month;
            var anoAtual = DateTime.Now.AddMonths(-1).Year;
            DataInicial = new DateTime(anoAtual, mesAtual, 1);
            DataFinal = new DateTime(anoAtual, mesAtual, DateTime.DaysInMonth(anoAtual, mesAtual));
        }
    }
}
