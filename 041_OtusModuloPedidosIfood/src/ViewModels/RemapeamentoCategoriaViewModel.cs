/*
 * Two view models for remapping an iFood item onto an item of the system.
 * RemapeamentoItemViewModel wraps one item DTO. DefinirDestino builds its option list and
 * preselects a suggestion. Each change of Codigo refreshes the situation text and price comparison
 * and calls back to the owner. ParaDto turns the chosen option back into a DTO. Its ResumoCommand
 * hands a loader to a ResumoRemapeamentoViewModel, which opens a panel, awaits that loader and
 * re-raises its derived display properties whenever its Dto changes.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.PedidosIfood.ViewModels
{
    public class RemapeamentoItemViewModel : DevExpress.Mvvm.BindableBase
    {
        private readonly bool _vinculado;
        /// <summary>
        /// Supplied by the creator and called with the destination code, the Menu flag and the
        /// chosen Codigo, so this view model does no loading itself.
        /// </summary>
        private readonly Func<string, bool, string, Task<ResumoRemapeamentoIfoodDto>> _obterResumo;
        /// <summary>
        /// Optional callback run after every effective change of Codigo.
        /// </summary>
        private readonly Action _aoAlterar;
        /// <summary>
        /// Empty or null until DefinirDestino runs; PodeVerResumo stays false while it is empty.
        /// </summary>
        private string _codigoDestino;

        public RemapeamentoItemViewModel(RemapeamentoItemIfoodDto dto, string catalogId, bool vinculado, Func<string, bool, string, Task<ResumoRemapeamentoIfoodDto>> obterResumo, Action aoAlterar, IDictionary<string, RemapeamentoComplementoViewModel> complementos)
        {
            Dto = dto;
            CatalogId = catalogId;
            // Each complement product id is looked up in the shared dictionary; ids with no entry
            // become null and are dropped by the following IsNotNull filter.
            Complementos = dto.Complementos.Select(productId =>
            {
                RemapeamentoComplementoViewModel complemento;
                if (!complementos.TryGetValue(productId, out complemento))
                    return null;
                return complemento;
            }).Where(x => x.IsNotNull()).ToList();
            _vinculado = vinculado;
            _obterResumo = obterResumo;
            _aoAlterar = aoAlterar;
            Resumo = new ResumoRemapeamentoViewModel();
            ResumoCommand = new DevExpress.Mvvm.AsyncCommand(AbrirResumo, () => PodeVerResumo);
        }

        public RemapeamentoItemIfoodDto Dto { get; }

        public string CatalogId { get; }

        public ResumoRemapeamentoViewModel Resumo { get; }

        public ICommand ResumoCommand { get; }

        public List<RemapeamentoComplementoViewModel> Complementos { get; }

        /// <summary>
        /// Set only by DefinirDestino, then passed to the summary loader and copied into ParaDto.
        /// </summary>
        public bool Menu { get; private set; }

        public string TipoIfood
        {
            get { return "Item"; }
        }

        /// <summary>
        /// Empty text when there are no groups; for example three groups give "3 grupos de
        /// complementos".
        /// </summary>
        public string GruposTexto
        {
            get
            {
                if (!Dto.Grupos.Any())
                    return string.Empty;

                if (Dto.Grupos.Count() == 1)
                    return "1 grupo de complementos";

                return string.Format("{0} grupos de complementos", Dto.Grupos.Count());
            }
        }

        public string GruposDica
        {
            get { return string.Join(Environment.NewLine, Dto.Grupos); }
        }

        /// <summary>
        /// Null until DefinirDestino runs, which is why readers go through ToListEmptyWhenNull.
        /// </summary>
        public List<OpcaoRemapeamento> Opcoes
        {
            get { return GetProperty(() => Opcoes); }
            private set { SetProperty(() => Opcoes, value); }
        }

        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            // SetProperty runs AoAlterarCodigo only when the new value differs from the stored
            // one.
            set { SetProperty(() => Codigo, value, AoAlterarCodigo); }
        }

        public bool Duplicado
        {
            get { return GetProperty(() => Duplicado); }
            // Set from outside this class; each change recomputes the situation so the
            // repeated-line alert follows it.
            set { SetProperty(() => Duplicado, value, AtualizarSituacao); }
        }

        public string Situacao
        {
            get { return GetProperty(() => Situacao); }
            private set { SetProperty(() => Situacao, value); }
        }

        public bool Pendente
        {
            get { return GetProperty(() => Pendente); }
            private set { SetProperty(() => Pendente, value); }
        }

        public bool Alerta
        {
            get { return GetProperty(() => Alerta); }
            private set { SetProperty(() => Alerta, value); }
        }

        public bool Pausar
        {
            // The literal "pausar" marks the pause choice and takes precedence in PrecoSistema,
            // Alterar, AtualizarSituacao and ParaDto.
            get { return Codigo == "pausar"; }
        }

        public bool PodeVerResumo
        {
            // Also the CanExecute of ResumoCommand: it needs a chosen code that is not the pause
            // code, plus a known destination.
            get { return !string.IsNullOrEmpty(Codigo) && !Pausar && !string.IsNullOrEmpty(_codigoDestino); }
        }

        private decimal? PrecoSistema
        {
            // Null when pausing, when Opcoes is unset, or when no option matches Codigo.
            get { return Pausar ? null : Opcoes.ToListEmptyWhenNull().FirstOrDefault(x => x.Codigo == Codigo)?.Preco; }
        }

        public string PrecoSistemaTexto
        {
            get { return string.IsNullOrEmpty(Codigo) ? string.Empty : OpcaoRemapeamento.FormatarPreco(PrecoSistema); }
        }

        public bool PrecoDiferente
        {
            // For example, a system price of 12.50 against an iFood price of 10.00 gives true; a
            // null system price always gives false.
            get { return !string.IsNullOrEmpty(Codigo) && PrecoSistema.HasValue && PrecoSistema.Value != Dto.Preco; }
        }

        public bool Alterar
        {
            // When pausing, a change is needed only if the item is not already paused; otherwise
            // only when a code is chosen and it differs from the current link.
            get { return Pausar ? !Dto.Pausado : !string.IsNullOrEmpty(Codigo) && Codigo != Dto.CodigoAtual; }
        }

        public void DefinirDestino(RemapeamentoDestinoIfoodDto destino)
        {
            // A null destination clears the destination code and Menu, leaving only the two fixed
            // options.
            _codigoDestino = destino.IsNull() ? string.Empty : destino.Codigo;
            Menu = destino.IsNotNull() && destino.Menu;

            // The do-not-change and pause options always lead the list, ahead of the destination
            // items.
            var opcoes = new List<OpcaoRemapeamento> { OpcaoRemapeamento.NaoAlterar(), OpcaoRemapeamento.Pausar() };
            if (destino.IsNotNull())
                opcoes.AddRange(destino.Itens.Select(item => new OpcaoRemapeamento(item.Codigo, item.Descricao, item.CodigoProduto, TipoComplementoIfood.OPTION, item.Preco)));
            Opcoes = opcoes;

            // Only a suggestion made for this same destination code is preselected.
            var sugestao = destino.IsNull() ? null : Dto.Sugestoes.FirstOrDefault(x => x.CodigoDestino == destino.Codigo);
            // Assigning Codigo here goes through its setter, so the situation and the owner
            // callback update when the value changes.
            Codigo = sugestao.IsNull() ? string.Empty : sugestao.CodigoItem;
        }

        private Task AbrirResumo()
        {
            // The lambda reads the destination, Menu and Codigo when the summary loads, not when
            // the command was created.
            return Resumo.Abrir(() => _obterResumo(_codigoDestino, Menu, Codigo));
        }

        private void AoAlterarCodigo()
        {
            // Closes any open summary, since it described the previous code.
            Resumo.Aberto = false;
            RaisePropertyChanged(() => PrecoSistemaTexto);
            RaisePropertyChanged(() => PrecoDiferente);
            AtualizarSituacao();
            _aoAlterar?.Invoke();
        }

        private void AtualizarSituacao()
        {
            // Both flags are cleared first, so only the branch taken below can set one.
            Pendente = false;
            Alerta = false;
            // The branches run in priority order: pause, then duplicate, then a chosen code, then
            // an existing link, then no match at all.
            if (Pausar)
                Situacao = Dto.Pausado ? "Já pausado" : "Será pausado";
            else if (!string.IsNullOrEmpty(Codigo) && Duplicado)
            {
                Situacao = "Repetido em outra linha";
                Alerta = true;
            }
            else if (!string.IsNullOrEmpty(Codigo))
                Situacao = Codigo == Dto.CodigoAtual ? "Já vinculado" : "Será atualizado";
            else if (_vinculado)
                Situacao = "Vinculado";
            else
            {
                Situacao = "Sem correspondência";
                Pendente = true;
            }
        }

        public RemapeamentoItemIfoodDto ParaDto()
        {
            // With the pause code or no matching option, both item and product codes are emitted
            // empty and the Pausar flag carries the intent.
            var opcao = Pausar ? null : Opcoes.ToListEmptyWhenNull().FirstOrDefault(x => x.Codigo == Codigo);
            return new RemapeamentoItemIfoodDto
            {
                ProductId = Dto.ProductId,
                Nome = Dto.Nome,
                CodigoItem = opcao.IsNull() ? string.Empty : opcao.Codigo,
                CodigoProduto = opcao.IsNull() ? string.Empty : opcao.CodigoProduto,
                Menu = Menu,
                Pausar = Pausar
            };
        }
    }

    public class ResumoRemapeamentoViewModel : DevExpress.Mvvm.BindableBase
    {
        /// <summary>
        /// Prices are formatted as Brazilian currency; for example 12.5 becomes "R$ 12,50".
        /// </summary>
        private static readonly System.Globalization.CultureInfo Cultura = new System.Globalization.CultureInfo("pt-BR");

        public ResumoRemapeamentoViewModel()
        {
            // Closing only hides the panel; the loaded Dto stays until the next Abrir.
            FecharCommand = new DevExpress.Mvvm.DelegateCommand(() => Aberto = false);
        }

        public ICommand FecharCommand { get; }

        public bool Aberto
        {
            get { return GetProperty(() => Aberto); }
            set { SetProperty(() => Aberto, value); }
        }

        public bool Carregando
        {
            get { return GetProperty(() => Carregando); }
            private set { SetProperty(() => Carregando, value); }
        }

        public string Erro
        {
            get { return GetProperty(() => Erro); }
            private set { SetProperty(() => Erro, value); }
        }

        public ResumoRemapeamentoIfoodDto Dto
        {
            get { return GetProperty(() => Dto); }
            // Every display property below is computed from Dto, so each change re-raises them
            // through AtualizarDerivados.
            private set { SetProperty(() => Dto, value, AtualizarDerivados); }
        }

        public bool MostrarConteudo
        {
            get { return Dto.IsNotNull(); }
        }

        public bool MostrarProduto
        {
            get { return Dto.IsNotNull() && Dto.Produto; }
        }

        public bool TemImagem
        {
            // Needs a product summary and a non-empty image array.
            get { return MostrarProduto && Dto.Imagem.IsNotNull() && Dto.Imagem.Length > 0; }
        }

        public bool SemImagem
        {
            get { return MostrarProduto && !TemImagem; }
        }

        public string PrecoTexto
        {
            get { return Dto.IsNull() || !Dto.Preco.HasValue ? string.Empty : Dto.Preco.Value.ToString("C2", Cultura); }
        }

        public string PrecoSemPromocaoTexto
        {
            get { return Dto.IsNull() || !Dto.PrecoSemPromocao.HasValue ? string.Empty : Dto.PrecoSemPromocao.Value.ToString("C2", Cultura); }
        }

        public string DescricaoCadastro
        {
            // Hidden when it repeats the title, to avoid showing the same text twice.
            get { return Dto.IsNull() || Dto.Descricao == Dto.Titulo ? string.Empty : Dto.Descricao; }
        }

        public bool MostrarObservacoes
        {
            get { return Dto.IsNotNull() && Dto.Observacoes.Any(); }
        }

        public bool MostrarGrupos
        {
            get { return Dto.IsNotNull() && Dto.Grupos.Any(); }
        }

        public bool MostrarUsadoEm
        {
            get { return Dto.IsNotNull() && Dto.UsadoEm.Any(); }
        }

        public bool MostrarSemDetalhes
        {
            // True for a loaded summary that is neither a product nor used anywhere, so the panel
            // can show a no-details message.
            get { return Dto.IsNotNull() && !Dto.Produto && !MostrarUsadoEm; }
        }

        public List<KeyValuePair<string, string>> Detalhes
        {
            get
            {
                // Rows with blank values are dropped; for example a product with no barcode yields
                // four rows.
                if (!MostrarProduto)
                    return new List<KeyValuePair<string, string>>();

                return new[]
                {
                    new KeyValuePair<string, string>("Código", Dto.CodigoInterno),
                    new KeyValuePair<string, string>("Cód. barras", Dto.CodigoBarras),
                    new KeyValuePair<string, string>("Unidade", Dto.Unidade),
                    new KeyValuePair<string, string>("Produção", Dto.AmbienteProducao),
                    new KeyValuePair<string, string>("Situação", Dto.Ativo ? "Ativo" : "Inativo")
                }.Where(x => !string.IsNullOrWhiteSpace(x.Value)).ToList();
            }
        }

        /// <summary>
        /// Opens the panel and clears the error and the old content before loading, so stale data
        /// never shows under the spinner.
        /// </summary>
        public async Task Abrir(Func<Task<ResumoRemapeamentoIfoodDto>> obter)
        {
            Aberto = true;
            Erro = string.Empty;
            Dto = null;
            Carregando = true;
            try
            {
                // On failure Dto stays null and only the innermost exception message is shown;
                // Carregando is reset in every case by the finally block.
                Dto = await obter();
            }
            catch (Exception ex)
            {
                Erro = ex.GetBaseException().Message;
            }
            finally
            {
                Carregando = false;
            }
        }

        private void AtualizarDerivados()
        {
            RaisePropertyChanged(() => MostrarConteudo);
            RaisePropertyChanged(() => MostrarProduto);
            RaisePropertyChanged(() => TemImagem);
            RaisePropertyChanged(() => SemImagem);
            RaisePropertyChanged(() => PrecoTexto);
            RaisePropertyChanged(() => PrecoSemPromocaoTexto);
            RaisePropertyChanged(() => DescricaoCadastro);
            RaisePropertyChanged(() => MostrarObservacoes);
            RaisePropertyChanged(() => MostrarGrupos);
            RaisePropertyChanged(() => MostrarUsadoEm);
            RaisePropertyChanged(() => MostrarSemDetalhes);
            RaisePropertyChanged(() => Detalhes);
        }
    }
}
