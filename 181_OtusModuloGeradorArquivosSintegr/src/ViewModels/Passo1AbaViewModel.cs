/*
 * Step one of the wizard: the period and how the file is split. ProjectedAsViewModel defaults the
 * period to the previous full month and offers two generation types. It also subscribes to type
 * changes, so Dto.UFArquivo follows the chosen type, and then restores the type saved in the DTO
 * by its description. AtualizarDto copies the dates, the UF and the type description back into the
 * target DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo1AbaViewModel : AbaPrincipalViewModelBase
    {
        public Passo1AbaViewModel(IViewModelPrincipal viewModel)
            : base("1º PASSO", "Definição do período", viewModel)
        {

        }
    }

    public class Passo1ViewModel : ViewModelDtoBase<GeradorArquivoSintegraDto>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Stays null when either of the first two constructors is used. PorUnidadeFederacao then
        /// receives a null delegate.
        /// </summary>
        private readonly Func<IEnumerable<UFDto>> _obterUfs;

        public Passo1ViewModel()
        {
        }

        public Passo1ViewModel(GeradorArquivoSintegraDto dto) : base(dto)
        {
        }

        public Passo1ViewModel(GeradorArquivoSintegraDto dto, Func<IEnumerable<UFDto>> obterUfs) : base(dto)
        {
            _obterUfs = obterUfs;
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            // The setter also writes into Dto at once, so Dto.DataInicial tracks the edit without
            // waiting for AtualizarDto.
            set { SetProperty(() => DataInicial, value, () => Dto.DataInicial = DataInicial); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value, () => Dto.DataFinal = DataFinal); }
        }

        public Lista<TipoGeracaoArquivoSintegra> TiposGeracaoArquivoSintegra { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Month and year both come from the same shifted date, so the year rolls back
            // correctly. In January, for example, this gives month 12 of the prior year.
            // DaysInMonth picks the last day, such as 29 for month 2 of a leap year.
            var mesAnterior = DateTime.Now.AddMonths(-1).Month;
            var mesAnoAnterior = DateTime.Now.AddMonths(-1).Year;
            DataInicial = new DateTime(mesAnoAnterior, mesAnterior, 1);
            DataFinal = new DateTime(mesAnoAnterior, mesAnterior, DateTime.DaysInMonth(mesAnoAnterior, mesAnterior));

            TiposGeracaoArquivoSintegra = new Lista<TipoGeracaoArquivoSintegra>();
            // The per-UF type receives the DTO's current UFArquivo, which it reselects by Sigla
            // whenever it reloads its UF list.
            TiposGeracaoArquivoSintegra.Adicionar(new PorUnidadeFederacao(_obterUfs, Dto.UFArquivo), new Unico());

            // On each type change, Selecionar reloads the UF list (a no-op for Unico).
            // Dto.UFArquivo then takes that type's UF: the list's selected UF, or a UFDtoNull for
            // Unico.
            TiposGeracaoArquivoSintegra.WhenAlterouItemSelecionado.Subscribe(tipo =>
            {
                tipo.Selecionar();
                Dto.UFArquivo = tipo.ObterUFArquivo();
            });

            // The type is matched by its Descricao string, the same value AtualizarDto stores in
            // TipoGeracaoArquivo. Subscribing first means that, if positioning changes the
            // selection, the handler above runs for the restored type.
            TiposGeracaoArquivoSintegra.Posicionar(x => x.Descricao.Equals(Dto.TipoGeracaoArquivo));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var geradorDto = dto as GeradorArquivoSintegraDto;
            if (HelperObject.IsNull(geradorDto))
                return;

            geradorDto.DataInicial = DataInicial;
            geradorDto.DataFinal = DataFinal;
            // With Unico this stores a UFDtoNull. With the per-UF type it stores whatever UF is
            // selected in that type's list.
            geradorDto.UFArquivo = TiposGeracaoArquivoSintegra.ItemSelecionado.ObterUFArquivo();
            geradorDto.TipoGeracaoArquivo = TiposGeracaoArquivoSintegra.ItemSelecionado.Descricao;
            base.AtualizarDto(ref geradorDto);
        }

        /// <summary>
        /// Only ToTituloFicha supplies a title; the list title is empty.
        /// </summary>
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public string ToTituloFicha()
        {
            return "Geração de arquivo Sintegra";
        }
    }
}
