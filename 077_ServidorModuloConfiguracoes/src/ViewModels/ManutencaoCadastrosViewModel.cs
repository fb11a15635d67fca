/*
 * Lets the user choose a registration type and then list, activate, deactivate or rename its
 * records. Type code 1 uses ISegmentacaoAppService and code 2 uses INaturezaOperacaoAppService,
 * both resolved on demand through IInstanciaService. Carregar rebuilds Itens whenever the selected
 * type or MostrarInativos changes. Each item receives the AlterarSituacao and Renomear callbacks,
 * and both run through Executar. Executar clears Mensagem, performs the change and reloads the
 * list even when the change fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Servidor.Infra.Interfaces;
using Servidor.Modulo.Configuracoes.Models;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ManutencaoCadastrosViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        private readonly IInstanciaService _instanciaService;

        public ManutencaoCadastrosViewModel(ConfiguracaoServidorDto dto, IInstanciaService instanciaService) : base(dto)
        {
            _instanciaService = instanciaService;
        }

        public Lista<CadastroManutencao> Cadastros
        {
            get => GetProperty(() => Cadastros);
            set => SetProperty(() => Cadastros, value);
        }

        public Lista<ItemManutencaoCadastroViewModel> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        public bool MostrarInativos
        {
            get => GetProperty(() => MostrarInativos);
            // Passing Carregar as the change callback makes toggling the inactive filter reload
            // the list straight away.
            set => SetProperty(() => MostrarInativos, value, Carregar);
        }

        public string Mensagem
        {
            get => GetProperty(() => Mensagem);
            set => SetProperty(() => Mensagem, value);
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            Itens = new Lista<ItemManutencaoCadastroViewModel>();
            Cadastros = new Lista<CadastroManutencao>();
            Cadastros.Adicionar(CadastroManutencao.Todos);
            Cadastros.PosicionarNoPrimeiro();

            // Hooked up before the first load, so every later change of selected type rebuilds the
            // list.
            Cadastros.AlterouItemSelecionadoEvent += (sender, cadastro) => Carregar();

            Carregar();
        }

        private void Carregar()
        {
            // A new list replaces Itens on every load. With no type selected, it stays empty and
            // Mensagem is left as it was.
            Itens = new Lista<ItemManutencaoCadastroViewModel>();

            if (!Cadastros.PossuiItemSelecionado)
                return;

            try
            {
                // For example, records A (active), B (inactive) and C (active) with
                // MostrarInativos false give A and C, sorted by Descricao.
                var itens = ObterItens(Cadastros.ItemSelecionado)
                    .Where(x => MostrarInativos || x.Ativo)
                    .OrderBy(x => x.Descricao)
                    .ToList();

                Itens.Adicionar(itens);
                // An empty result shows the no-records text, and a non-empty one clears the
                // message.
                Mensagem = itens.Any() ? string.Empty : "Nenhum registro cadastrado.";
            }
            catch (Exception e)
            {
                // A service failure leaves Itens empty and shows the exception text.
                Mensagem = e.Message;
            }
        }

        private IEnumerable<ItemManutencaoCadastroViewModel> ObterItens(CadastroManutencao cadastro)
        {
            // Any code other than 1 or 2 yields an empty sequence, which Carregar reports as
            // having no records.
            if (cadastro.Codigo == 1)
            {
                return _instanciaService.RetornarInstancia<ISegmentacaoAppService>().ObterTodos()
                    .Select(x => new ItemManutencaoCadastroViewModel(x.Id, x.Descricao, x.Ativo, AlterarSituacao, Renomear));
            }

            if (cadastro.Codigo == 2)
            {
                return _instanciaService.RetornarInstancia<INaturezaOperacaoAppService>().ObterCadastradas()
                    .Select(x => new ItemManutencaoCadastroViewModel(x.Id, x.Descricao, x.Ativo, AlterarSituacao, Renomear));
            }

            return Enumerable.Empty<ItemManutencaoCadastroViewModel>();
        }

        private void AlterarSituacao(ItemManutencaoCadastroViewModel item)
        {
            // A null item, or no selected type, makes the call do nothing.
            if (item.IsNull() || !Cadastros.PossuiItemSelecionado) return;

            Executar(() =>
            {
                switch (Cadastros.ItemSelecionado.Codigo)
                {
                    case 1:
                        var servicePadrao = _instanciaService.RetornarInstancia<ISegmentacaoAppService>();
                        // The segmentation DTO is rebuilt from the row's own fields. The row's
                        // current Ativo picks the call: an active row is deactivated and an
                        // inactive row is activated.
                        var dto = new MelriRa.Application.Main.Dto.Cadastros.Segmentacoes.SegmentacaoDto
                        {
                            Id = item.Id,
                            Descricao = item.Descricao,
                            Ativo = item.Ativo
                        };

                        Aguardar(() => item.Ativo ? servicePadrao.Desativar(dto) : servicePadrao.Ativar(dto));
                        break;

                    case 2:
                        var serviceComum = _instanciaService.RetornarInstancia<INaturezaOperacaoAppService>();
                        // The stored record is looked up by Id. If none is found, return leaves
                        // only this lambda, and Executar still reloads the list.
                        var dto2 = ObterNaturezaOperacao(item.Id);
                        if (dto2.IsNull()) return;

                        Aguardar(() => item.Ativo ? serviceComum.Desativar(dto2) : serviceComum.Ativar(dto2));
                        break;
                    default:
                        break;
                }
            });
        }

        private void Renomear(ItemManutencaoCadastroViewModel item)
        {
            // Only a row whose description was actually edited is saved.
            if (item.IsNull() || !item.DescricaoAlterada || !Cadastros.PossuiItemSelecionado) return;

            // Surrounding spaces are removed before saving, so "  Varejo " is stored as "Varejo".
            var novaDescricao = item.Descricao.Trim();

            Executar(() =>
            {
                switch (Cadastros.ItemSelecionado.Codigo)
                {
                    case 1:
                        var service = _instanciaService.RetornarInstancia<ISegmentacaoAppService>();
                        var dto = new MelriRa.Application.Main.Dto.Cadastros.Segmentacoes.SegmentacaoDto
                        {
                            Id = item.Id,
                            Descricao = novaDescricao,
                            Ativo = item.Ativo
                        };

                        Aguardar(() => service.Atualizar(dto));
                        break;

                    case 2:
                        var dto2 = ObterNaturezaOperacao(item.Id);
                        if (dto2.IsNull()) return;

                        // Only Descricao is replaced on the freshly loaded record, and its other
                        // fields are sent back unchanged.
                        dto2.Descricao = novaDescricao;
                        var service2 = _instanciaService.RetornarInstancia<INaturezaOperacaoAppService>();

                        Aguardar(() => service2.Atualizar(dto2));
                        break;
                    default:
                        break;
                }
            });
        }

        private MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao.NaturezaOperacaoDto ObterNaturezaOperacao(string id)
        {
            var service = _instanciaService.RetornarInstancia<INaturezaOperacaoAppService>();
            // Loads every registered record and returns the first whose Id equals the given one,
            // or null when none matches.
            return service.ObterCadastradas().FirstOrDefault(x => x.Id.Equals(id));
        }

        private static void Aguardar(Func<Task> operacao)
        {
            // Runs the asynchronous call on the thread pool and blocks until it finishes.
            // GetAwaiter().GetResult() rethrows the task's exception itself rather than an
            // AggregateException, so Executar can catch it.
            Task.Run(operacao).GetAwaiter().GetResult();
        }

        private void Executar(Action acao)
        {
            try
            {
                Mensagem = string.Empty;
                acao();
                Carregar();
            }
            catch (Exception e)
            {
                // Prefers the inner exception's text when there is one, then reloads so the list
                // matches the stored state.
                Mensagem = (e.InnerException ?? e).Message;
                Carregar();
            }
        }

        /// <summary>
        /// This tab has no fields to validate, so it never blocks saving.
        /// </summary>
        public override bool Valido => true;
    }
}
