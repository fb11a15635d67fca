/*
 * Detail view model that lists AbastecimentoResumoDto rows, filtered by a Bicos entry, a
 * SituacoesAbastecimento entry and a DataHoraInicial to DataHoraFinal range. ProjectedAsViewModel
 * must run before ExecutarPesquisa, because it sets the default range, builds both filter lists
 * and creates Lista. ExecutarPesquisa packs the current selections into a PesquisaDto and gives it
 * to the injected search delegate, whose callback adds the rows to Lista. The remaining overrides
 * supply fixed report titles, the grid tag, the layout file name and the layout folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesAbastecimentosDetalheViewModel : BaseDetalheViewModel<AbastecimentoResumoDto>
    {
        /// <summary>
        /// Injected search delegate: it receives the filter and a callback for the matching rows,
        /// so this class never fetches data itself.
        /// </summary>
        private readonly Action<PesquisaDto, Action<IEnumerable<AbastecimentoResumoDto>>> _pesquisarAbastecimentos;
        /// <summary>
        /// Injected delegate that hands the available BicoDto items to a callback; it is used only
        /// by ProjectedAsViewModel to fill Bicos.
        /// </summary>
        private readonly Action<Action<IEnumerable<BicoDto>>> _obterBicos;

        public MovimentacoesAbastecimentosDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<AbastecimentoResumoDto>>> pesquisarAbastecimentos,
            Action<Action<IEnumerable<BicoDto>>> obterBicos, IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
            _pesquisarAbastecimentos = pesquisarAbastecimentos;
            _obterBicos = obterBicos;
        }

        public Lista<CodigoDescricaoDto> Bicos
        {
            get
            {
                return GetProperty(() => Bicos);
            }
            set
            {
                SetProperty(() => Bicos, value);
            }
        }

        public DateTime DataHoraInicial
        {
            get
            {
                return GetProperty(() => DataHoraInicial);
            }
            set
            {
                SetProperty(() => DataHoraInicial, value);
            }
        }

        public DateTime DataHoraFinal
        {
            get
            {
                return GetProperty(() => DataHoraFinal);
            }
            set
            {
                SetProperty(() => DataHoraFinal, value);
            }
        }

        public Lista<CodigoDescricaoDto> SituacoesAbastecimento
        {
            get
            {
                return GetProperty(() => SituacoesAbastecimento);
            }
            set
            {
                SetProperty(() => SituacoesAbastecimento, value);
            }
        }

        public override string TituloRelatorio
        {
            get
            {
                return "Abastecimentos";
            }
        }

        public override string SubTituloRelatorio
        {
            get
            {
                // The dd/MM/yyyy format keeps only the date, so a final bound of the current
                // moment prints as just today's date.
                return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataHoraInicial, DataHoraFinal);
            }
        }

        public override string TagProperty
        {
            get
            {
                return "AbastecimentosGridControl";
            }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get
            {
                return "Abastecimentos.xml";
            }
        }

        public override string ObterPastaLayout()
        {
            // The folder is resolved against the process's current working directory, not the
            // executable's folder; CreateDirectory also creates LayoutsGestaoEmpresarial if that
            // is missing.
            var caminho = Path.Combine(Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "Movimentacao");
            if (!Directory.Exists(caminho))
            {
                Directory.CreateDirectory(caminho);
            }
            return caminho;
        }

        public override void ExecutarPesquisa()
        {
            _pesquisarAbastecimentos.Invoke(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto
                {
                    Bico = Bicos.ItemSelecionado,
                    StatusDoAbastecimento = SituacoesAbastecimento.ItemSelecionado,
                    DataHoraInicial = DataHoraInicial,
                    DataHoraFinal = DataHoraFinal
                }
            }, abastecimentos => Lista.Adicionar(abastecimentos));
        }

        public override void ProjectedAsViewModel()
        {
            // Default range runs from midnight today to now, e.g. a call at 14:30 gives 00:00 to
            // 14:30 of the same day.
            DataHoraInicial = DateTime.Now.Date;
            DataHoraFinal = DateTime.Now;

            // Bicos is assigned only inside this callback, so it stays unset until _obterBicos
            // invokes it.
            _obterBicos.Invoke(bicos =>
            {
                Bicos = new Lista<CodigoDescricaoDto>();
                foreach (var bico in bicos)
                {
                    Bicos.Adicionar(new CodigoDescricaoDto
                    {
                        Codigo = bico.Numero,
                        Descricao = bico.ToText
                    });
                }

                Bicos.Adicionar(new CodigoDescricaoDto
                {
                    Codigo = int.MaxValue,
                    Descricao = "TODOS"
                });

                Bicos.PosicionarNoPrimeiro();
            });

            SituacoesAbastecimento = new Lista<CodigoDescricaoDto>();

            // Enum.GetValues yields the StatusDoAbastecimento values sorted by number; each
            // becomes an entry with that number as Codigo and RetornarDescricao as text.
            foreach (MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.StatusDoAbastecimento situacaoAbastecimento in Enum.GetValues(typeof(MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.StatusDoAbastecimento)))
            {
                SituacoesAbastecimento.Adicionar(new CodigoDescricaoDto
                {
                    Codigo = (int)situacaoAbastecimento,
                    Descricao = situacaoAbastecimento.RetornarDescricao()
                });
            }

            SituacoesAbastecimento.Adicionar(new CodigoDescricaoDto
            {
                Codigo = int.MaxValue,
                Descricao = "TODOS"
            });

            SituacoesAbastecimento.PosicionarNoPrimeiro();

            // Lista starts empty here; ExecutarPesquisa only adds to it.
            Lista = new Lista<AbastecimentoResumoDto>();
        }

        /// <summary>
        /// Disposes both filter lists before clearing the properties, then calls the base Dispose
        /// last.
        /// </summary>
        public override void Dispose()
        {
            Bicos?.Dispose();
            SituacoesAbastecimento?.Dispose();
            Bicos = null;
            SituacoesAbastecimento = null;
            base.Dispose();
        }
    }
}
