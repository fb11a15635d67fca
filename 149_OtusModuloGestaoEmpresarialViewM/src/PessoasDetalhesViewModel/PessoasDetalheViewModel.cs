/*
 * Detail view model that lists PessoaResumoDto rows, filtered by a TipoPessoaCadastro choice and a
 * FiltroAtivoInativo choice. ProjectedAsViewModel must run before ExecutarPesquisa, because it
 * creates Lista and both filter lists, each positioned on its first entry. ExecutarPesquisa copies
 * the two selected enum values into a PesquisaGestaoEmpresarialPessoaDto and passes it to the
 * injected search delegate, whose callback adds the rows to Lista. The other overrides give fixed
 * report texts, the grid tag, the layout file name and the layout folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.PessoasDetalhesViewModel
{
    public class PessoasDetalheViewModel : BaseDetalheViewModel<PessoaResumoDto>
    {
        /// <summary>
        /// Injected search delegate; the rows come back through its callback, not as a return
        /// value.
        /// </summary>
        private readonly Action<PesquisaDto, Action<IEnumerable<PessoaResumoDto>>> _pesquisarPessoas;

        public PessoasDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<PessoaResumoDto>>> pesquisarPessoas,
            IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
            _pesquisarPessoas = pesquisarPessoas;
        }

        public Lista<KeyValuePair<string, TipoPessoaCadastro>> TiposPessoa
        {
            get
            {
                return GetProperty(() => TiposPessoa);
            }
            set
            {
                SetProperty(() => TiposPessoa, value);
            }
        }

        public Lista<KeyValuePair<string, FiltroAtivoInativo>> FiltrosAtivoInativo
        {
            get
            {
                return GetProperty(() => FiltrosAtivoInativo);
            }
            set
            {
                SetProperty(() => FiltrosAtivoInativo, value);
            }
        }

        public override string TituloRelatorio
        {
            get
            {
                return "Pessoas";
            }
        }

        public override string SubTituloRelatorio
        {
            get
            {
                return "Relatório de pessoas";
            }
        }

        public override string TagProperty
        {
            get
            {
                return "PessoaGridControl";
            }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get
            {
                return "Pessoas.xml";
            }
        }

        public override string ObterPastaLayout()
        {
            // Resolved against the current working directory and created on demand, together with
            // the LayoutsGestaoEmpresarial parent if that is missing.
            var caminho = Path.Combine(Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "Pessoa");
            if (!Directory.Exists(caminho))
            {
                Directory.CreateDirectory(caminho);
            }
            return caminho;
        }

        public override void ExecutarPesquisa()
        {
            // Only the enum Value of each selected pair is sent, not its string key; the callback
            // appends the returned rows to Lista.
            _pesquisarPessoas.Invoke(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialPessoaDto
                {
                    TipoPessoa = TiposPessoa.ItemSelecionado.Value,
                    FiltroAtivoInativo = FiltrosAtivoInativo.ItemSelecionado.Value
                }
            }, pessoas => Lista.Adicionar(pessoas));
        }

        public override void ProjectedAsViewModel()
        {
            // Lista is created first so that the ExecutarPesquisa callback has a list to add to.
            Lista = new Lista<PessoaResumoDto>();
            TiposPessoa = new Lista<KeyValuePair<string, TipoPessoaCadastro>>();
            TiposPessoa.Adicionar(HelperEnum.ObterParDeValores<TipoPessoaCadastro>());
            TiposPessoa.PosicionarNoPrimeiro();
            FiltrosAtivoInativo = new Lista<KeyValuePair<string, FiltroAtivoInativo>>();
            FiltrosAtivoInativo.Adicionar(HelperEnum.ObterParDeValores<FiltroAtivoInativo>());
            FiltrosAtivoInativo.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Disposes both filter lists, clears them, then calls the base Dispose last; Lista is not
        /// touched here.
        /// </summary>
        public override void Dispose()
        {
            TiposPessoa?.Dispose();
            FiltrosAtivoInativo?.Dispose();
            TiposPessoa = null;
            FiltrosAtivoInativo = null;
            
            base.Dispose();
        }
    }
}
