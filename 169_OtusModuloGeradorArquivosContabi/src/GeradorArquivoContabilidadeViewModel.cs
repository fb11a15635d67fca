/*
 * Backs the form that generates accounting files. It holds the selected accountant, a reference
 * date, the export parameters, and two lists that callers fill: text messages and fiscal movements
 * that lack XML. ProjectedAsViewModel sets up this state, loads the first active accountant
 * asynchronously through the person service, and fetches the export parameters through the
 * accounting module service. The accountant and its typed name stay in step through
 * property-change callbacks, and AtualizarDto copies the date and the accountant's e-mail into the
 * DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ViewModelBase = Otus.Infraestrutura.ViewModels.ViewModelDtoBase<MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade.GeradorArquivoContabilidadeDto>;
using System.ComponentModel.DataAnnotations;
using Otus.Modulo.GeradorArquivosContabilidade.Reports;

namespace Otus.Modulo.GeradorArquivosContabilidade.ViewModels
{
    public class GeradorArquivoContabilidadeViewModel : ViewModelBase, IViewModelPrincipal
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public GeradorArquivoContabilidadeViewModel(IImpressaoRelatorioService impressaoRelatorioService)
            : base(new GeradorArquivoContabilidadeDto())
        {
            _impressaoRelatorioService = impressaoRelatorioService;
            RemoverContabilistaCommand = new DelegateCommand(RemoverContabilista, PodeRemoverContabilista);
            ImprimirMovimentacoesSemXmlCommand = new AsyncCommand(ImprimirMovimentacoesSemXml, PodeImprimirMovimentacoesSemXml);
        }

        private bool PodeRemoverContabilista()
        {
            // A PessoaDtoNull instance stands for "no accountant", so both null and that
            // placeholder disable removal.
            return Contabilista.IsNotNull() && !Contabilista.Is<PessoaDtoNull>();
        }

        private void RemoverContabilista()
        {
            // Assigning the placeholder instead of null still runs the Contabilista setter
            // callback, which sets NomeContabilista to an empty string.
            Contabilista = new PessoaDtoNull();
        }

        private bool PodeImprimirMovimentacoesSemXml()
        {
            // MovimentacoesSemXml is null until ProjectedAsViewModel runs, so the null check keeps
            // printing disabled before then and while the list is empty.
            return MovimentacoesSemXml.IsNotNull() && MovimentacoesSemXml.Itens.Count > 0;
        }

        private async Task ImprimirMovimentacoesSemXml()
        {
            // Any failure while building or printing the report is shown through ShowLastException
            // and does not leave the async command.
            try
            {
                var relatorio = new DocumentosFiscaisSemXml(MovimentacoesSemXml.Itens);
                var report = await relatorio.ObterRelatorio();
                _impressaoRelatorioService.ImprimirRelatorio(report as IViewModelItemImprimirRelatorio);
            }
            catch (Exception ex)
            {
                ex.ShowLastException(string.Empty, false, false);
            }
        }

        public ISelecaoCommandParameter ContabilistaCommandParameter
        {
            // A new parameter is built on every read. It opens PessoaListaView, assigns the chosen
            // person to Contabilista and applies ValidacaoContabilista.
            get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", x => Contabilista = x, ValidacaoContabilista); }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoContabilista
        {
            get
            {
                // Accepts only people whose physical-person data holds a real accountant record
                // rather than ContabilistaDtoNull, shows the message otherwise, and limits the
                // search to the accountant registration type.
                return new ValidateParameterPessoa<PessoaDto>(
                    x => !x.Fisica.Contabilista.Is<ContabilistaDtoNull>(),
                    "Selecione uma pessoa do tipo 'Contabilista'!",
                    TipoPessoaCadastro.Contabilista,
                    HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarContabilistaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarContabilista); }
        }

        /// <summary>
        /// Searches accountants by the typed name and assigns the match to Contabilista. When the
        /// selection list is needed, it navigates with the command passed in. It uses the same
        /// validation as list selection.
        /// </summary>
        private async void PesquisarContabilista(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeContabilista,
                                         TipoPessoaCadastro.Contabilista,
                                         x => Contabilista = x,
                                         parametro => navegarCommand.Execute(parametro),
                                         true,
                                         ValidacaoContabilista);
        }

        #region Contabilista

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Contabilista' é obrigatório.")]
        public string NomeContabilista
        {
            get { return GetProperty(() => NomeContabilista); }
            // Clearing the typed name also drops the selected accountant.
            set { SetProperty(() => NomeContabilista, value, RemoverContabilistaQuandoNomeApagado); }
        }

        private string ObterNomeContabilista()
        {
            if (!Contabilista.IsNull() && !Contabilista.Is<PessoaDtoNull>())
                return Contabilista.Nome;

            return string.Empty;
        }

        private void RemoverContabilistaQuandoNomeApagado()
        {
            // The placeholder check skips reassignment when no real accountant is set, so the
            // setter callback does not run for nothing.
            if (NomeContabilista.IsNullOrEmpty()
                && Contabilista.IsNotNull()
                && Contabilista.IsNot<PessoaDtoNull>())
            {
                Contabilista = new PessoaDtoNull();
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Contabilista' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string ContabilistaSelecionado
        {
            get
            {
                // Stays empty unless a real accountant is selected, so the Required rule fails for
                // free text. For example, typing "Ana" with Contabilista still set to
                // PessoaDtoNull yields an empty value and the error message.
                if (!Contabilista.IsNull() && !Contabilista.Is<PessoaDtoNull>())
                    return NomeContabilista;

                return string.Empty;
            }
        }

        public PessoaDto Contabilista
        {
            get { return GetProperty(() => Contabilista); }
            // Each assignment rewrites NomeContabilista from the person's Nome, or an empty string
            // for null or the placeholder, so the text box always matches the selection.
            set { SetProperty(() => Contabilista, value, () => NomeContabilista = ObterNomeContabilista()); }
        }

        #endregion

        #region Data

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }


        #endregion

        public Lista<string> Informacoes { get; set; }
        public Lista<MovimentacaoSemXmlDto> MovimentacoesSemXml { get; set; }

        public ParametrosArquivoContabilidadeDto Parametro
        {
            get { return GetProperty(() => Parametro); }
            set { SetProperty(() => Parametro, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Defaults to one month back at the current time: a run in month 3 gives month 2 of
            // the same year, and a run in January gives December of the previous year.
            Data = DateTime.Now.AddMonths(-1);
            Informacoes = new Lista<string>();
            MovimentacoesSemXml = new Lista<MovimentacaoSemXmlDto>();
            CarregarContabilista();

            // Parameters are fetched synchronously, and then both ends of the date range are
            // overwritten with the current time.
            Parametro = DadosSistema.GetService().Canal<IGeradorArquivoContabilidadeModuleService, ParametrosArquivoContabilidadeDto>(x => x.ObterParametrosExportarArquivoDto());
            Parametro.DataInicial = DateTime.Now;
            Parametro.DataFinal = DateTime.Now;
        }

        private void CarregarContabilista()
        {
            // A faulted load leaves Contabilista unchanged. Otherwise the first active accountant
            // is taken, or null if the service returns none.
            DadosSistema.GetService().Canal<IPessoaModuleService>(servico => servico.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Contabilista)
            .ContinueWith(task =>
            {
                if (task.IsFaulted)
                    return;

                Contabilista = task.Result.FirstOrDefault();
            })
            );
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is ignored and the base update is not called.
            var geradorDto = dto as GeradorArquivoContabilidadeDto;
            if (geradorDto.IsNull())
                return;

            geradorDto.Data = Data;
            // Assumes Contabilista holds a person whose primary e-mail is set.
            geradorDto.Email = Contabilista.EmailPrincipal.Endereco;

            // The base update runs only after the date and e-mail have been copied.
            base.AtualizarDto(ref geradorDto);
        }

        public string ToTituloLista()
        {
            return "Arquivos contabilidade";
        }

        public IFormulario CriarFormulario()
        {
            // The form receives the same DTO instance and the print service given to this view
            // model.
            return new GeradorArquivoContabilidadeFormulario(Dto, _impressaoRelatorioService);
        }

        public string ToTituloFicha()
        {
            return "Arquivos para contabilidade";
        }

        public ICommand RemoverContabilistaCommand { get; set; }

        public void AdicionarInformacoes(IEnumerable<string> informacoes)
        {
            // The list is cleared first, so each call shows only the latest messages. Both this
            // method and the next need ProjectedAsViewModel to have created the lists.
            Informacoes.Limpar();
            Informacoes.Adicionar(informacoes);
        }

        public void AdicionarInformacoesMovimentacoesSemXml(IEnumerable<MovimentacaoSemXmlDto> lista)
        {
            MovimentacoesSemXml.Limpar();
            // Refilling this list changes whether the print command can run, because that depends
            // on the item count.
            MovimentacoesSemXml.Adicionar(lista);
        }

        public ICommand ImprimirMovimentacoesSemXmlCommand { get; set; }
    }
}
