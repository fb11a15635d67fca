/*
 * Backs a fiscal note screen. It is generic over the emission-purpose type and an operation-nature
 * interface, which together decide whether it serves purchase, entry or exit. ProjectedAsViewModel
 * must run first: it builds the purpose, operation-nature and credit/debit note type lists from
 * MovimentacaoDto, picks their starting selections and subscribes to their change notifications.
 * From then on, the selection handlers and the date setters write each change straight into
 * MovimentacaoDto, and AtualizarDto copies the final selections into a given DTO. Dispose detaches
 * the two handlers and disposes both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels.NaturezasOperacao;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// NotaFiscalViewModel - O ViewModel que representa a Nota Fiscal.
    /// </summary>
    public abstract class NotaFiscalViewModel<TFinalidadeEmissaoNfe, TNaturezaOperacao> : DocumentoAuxiliarViewModel, IViewModelMovimentacaoReferenciada
            where TFinalidadeEmissaoNfe : FinalidadeEmissaoNFe
            where TNaturezaOperacao : INaturezaOperacao
    {
        #region Propriedades e Variáveis

        private bool _isCompra
        {
            // True only when the type argument is exactly INaturezaOperacaoCompra; a type that
            // merely derives from it gives false. The three flags compare against different exact
            // types, so at most one of them is true.
            get { return typeof(TNaturezaOperacao) == typeof(INaturezaOperacaoCompra); }
        }

        private bool _isEntrada
        {
            get { return typeof(TNaturezaOperacao) == typeof(INaturezaOperacaoEntrada); }
        }

        private bool _isSaida
        {
            get { return typeof(TNaturezaOperacao) == typeof(INaturezaOperacaoSaida); }
        }

        #endregion

        #region Construtores

        protected NotaFiscalViewModel()
        {}

        protected NotaFiscalViewModel(MovimentacaoBaseDto dto) :
            base(dto)
        {}

        #endregion

        #region Propriedades e Comandos

        /// <summary>
        /// Gets or sets the finalidades emissao.
        /// </summary>
        public Lista<TFinalidadeEmissaoNfe> FinalidadesEmissao
        {
            get { return GetProperty(() => FinalidadesEmissao); }
            set { SetProperty(() => FinalidadesEmissao, value); }
        }

        /// <summary>
        /// Gets or sets the naturezas operacao.
        /// </summary>
        public Lista<NaturezaOperacaoDto> NaturezasOperacao
        {
            get { return GetProperty(() => NaturezasOperacao); }
            set { SetProperty(() => NaturezasOperacao, value); }
        }

        /// <summary>
        /// Gets or sets the data hora saida entrada.
        /// </summary>
        public DateTime DataHoraSaidaEntrada
        {
            get { return GetProperty(() => DataHoraSaidaEntrada); }
            set
            {
                // The callback copies the new value into MovimentacaoDto, so the DTO follows edits
                // without waiting for AtualizarDto.
                SetProperty(() => DataHoraSaidaEntrada, value, () =>
                                                               {
                                                                   MovimentacaoDto.DataHoraEntradaSaida = DataHoraSaidaEntrada;
                                                               });
            }
        }

        /// <summary>
        /// Gets or sets the data previsao entrega.
        /// </summary>
        public DateTime DataPrevisaoEntrega
        {
            get { return GetProperty(() => DataPrevisaoEntrega); }
            set
            {
                SetProperty(() => DataPrevisaoEntrega, value, () =>
                                                              {
                                                                  // The view model property and the DTO member have
                                                                  // different names: edits land in DataHoraPrevisao.
                                                                  MovimentacaoDto.DataHoraPrevisao = DataPrevisaoEntrega;
                                                              });
            }
        }

        /// <summary>
        /// Gets the invocar view incluir natureza operacao command.
        /// </summary>
        public ISelecaoCommandParameter AdicionarNaturezaOperacaoCommand
        {
            get
            {
                // A new command is built on every read. The blank nature carries the same
                // purchase/entry/exit kind as this view model, so the form creates a nature of the
                // matching kind.
                var naturezaOperacao = new NaturezaOperacaoDto { IsCompra = _isCompra, IsSaida = _isSaida, IsEntrada = _isEntrada };

                var incluirNaturezaOperacaoCommand = new SelecaoCommandParameter<NaturezaOperacaoDto>("NaturezaOperacaoFichaView",
                                                                                                        n =>
                                                                                                        {
                                                                                                            // The nature returned by the form is only appended
                                                                                                            // to the list; the current selection is not moved to
                                                                                                            // it.
                                                                                                            NaturezasOperacao.Adicionar(n);
                                                                                                        }, true);

                incluirNaturezaOperacaoCommand.AdicionarParametro("NaturezaOperacaoViewModel", new NaturezaOperacaoViewModel(naturezaOperacao));

                return incluirNaturezaOperacaoCommand;
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification; they are filled in
        /// ProjectedAsViewModel.
        /// </summary>
        public Lista<KeyValuePair<string, TipoNotaCredito>> TiposNotaCredito { get; set; }

        public Lista<KeyValuePair<string, TipoNotaDebito>> TiposNotaDebito { get; set; }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // The order matters: base projection, purpose list, natures, then dates and note
            // types. The nature steps rely on MovimentacaoDto and Dto already being available.
            base.ProjectedAsViewModel();

            FinalidadesEmissao = new Lista<TFinalidadeEmissaoNfe>();

            FinalidadesEmissao.Adicionar(FinalidadesEmissaoNFe.Get<TFinalidadeEmissaoNfe>());

            // The handler is attached before the positioning below. A selection change raised by
            // that positioning therefore already reaches MovimentacaoDto.
            FinalidadesEmissao.PropertyChanged += FinalidadesEmissaoOnPropertyChanged;

            // A code above zero means the movement already has a stored purpose. Zero or less
            // falls back to the first item.
            if (MovimentacaoDto.FinalidadeEmissaoNfe.Codigo > 0)
            {
                FinalidadesEmissao.Posicionar(x => x.Codigo == MovimentacaoDto.FinalidadeEmissaoNfe.Codigo);
            }
            else
            {
                FinalidadesEmissao.PosicionarNoPrimeiro();
            }

            NaturezasOperacao = new Lista<NaturezaOperacaoDto>();

            // Preenche as naturezas conforme o ViewModel foi instanciado.
            if (_isCompra)
            {
                NaturezasOperacao.Adicionar(MovimentacaoDto.OpcoesNaturezaOperacao.Where(x => x.IsCompra));

                // Lower-cases each description and takes the first one containing "compra". With
                // "Devolução" and "Compra para revenda" listed, the second is selected; with no
                // match, the first item is selected.
                var compra = NaturezasOperacao.Itens.FirstOrDefault(x => x.Descricao.ToLower().Contains("compra"));

                // Posiciona na compra
                if (compra != null)
                {
                    NaturezasOperacao.Posicionar(x => x.Descricao.Equals(compra.Descricao));
                }
                else
                {
                    NaturezasOperacao.PosicionarNoPrimeiro();
                }
            }
            else if (_isEntrada)
            {
                NaturezasOperacao.Adicionar(MovimentacaoDto.OpcoesNaturezaOperacao.Where(x => x.IsEntrada));

                // The entry branch also prefers a description containing "compra".
                var compra = NaturezasOperacao.Itens.FirstOrDefault(x => x.Descricao.ToLower().Contains("compra"));

                // Posiciona na compra
                if (compra != null)
                {
                    NaturezasOperacao.Posicionar(x => x.Descricao.Equals(compra.Descricao));
                }
                else
                {
                    NaturezasOperacao.PosicionarNoPrimeiro();
                }
            }
            else if (_isSaida)
            {
                NaturezasOperacao.Adicionar(MovimentacaoDto.OpcoesNaturezaOperacao.Where(x => x.IsSaida));

                // Exit natures have no preferred description and always start at the first item.
                NaturezasOperacao.PosicionarNoPrimeiro();
            }

            // Se não esta bloqueado para alterar, posiciona a natureza da operção configurada.
            if (!MovimentacaoDto.IsTransient() || !string.IsNullOrEmpty(MovimentacaoDto.DevolucaoId))
            {
                // A movement that is already saved, or that is a devolution, restores its stored
                // nature by code, overriding the choice made above.
                NaturezasOperacao.Posicionar(x => x.Codigo == MovimentacaoDto.NaturezaOperacao.Codigo);
            }
            else
            {
                // For a new movement, only users allowed the Administrador or
                // AdministradorIndustria function get the configured default. Everyone else keeps
                // the selection made above.
                var administrador = DadosSistema.PodeExecutarFuncao(typeof(Administrador),
                                                                    typeof(AdministradorIndustria));

                if (administrador)
                {
                    // The configured value is matched against the description exactly. An empty
                    // setting for the active kind falls through to the first item.
                    if (_isCompra && !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Entrada.NaturezaOperacaoPadraoCompra.Valor))
                    {
                        // Posiciona na natureza de operação configurada - Compra
                        NaturezasOperacao.Posicionar(x => x.Descricao == DadosSistema.ConfiguracaoDto.Entrada.NaturezaOperacaoPadraoCompra.Valor);
                    }
                    else if (_isEntrada && !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Entrada.NaturezaOperacaoPadraoEntrada.Valor))
                    {
                        // Posiciona na natureza de operação configurada - Entrada
                        NaturezasOperacao.Posicionar(x => x.Descricao == DadosSistema.ConfiguracaoDto.Entrada.NaturezaOperacaoPadraoEntrada.Valor);
                    }
                    else if (_isSaida && !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.NaturezaOperacaoPadrao.Valor))
                    {
                        // Posiciona na natureza de operação configurada - Saída
                        NaturezasOperacao.Posicionar(x => x.Descricao == DadosSistema.ConfiguracaoDto.Saida.NaturezaOperacaoPadrao.Valor);
                    }
                    else
                    {
                        NaturezasOperacao.PosicionarNoPrimeiro();
                    }
                }
            }

            // When Dto names a nature (nonzero code) that differs by description from the
            // selection, the selection moves to it. If no item has that description, the selection
            // stays where it is.
            if (!NaturezasOperacao.ItemSelecionado.Descricao.Equals(Dto.NaturezaOperacao.Descricao) && Dto.NaturezaOperacao.Codigo != 0)
            {
                if (NaturezasOperacao.Existe(natureza => natureza.Descricao.Equals(Dto.NaturezaOperacao.Descricao)))
                {
                    NaturezasOperacao.Posicionar(natureza => natureza.Descricao.Equals(Dto.NaturezaOperacao.Descricao));
                }
            }

            // Skipped for the null-object MovimentacaoDtoNull or when nothing is selected. This is
            // the one explicit copy of the initial nature into the DTO.
            if (HelperObject.IsNot<MovimentacaoDtoNull>(MovimentacaoDto) && NaturezasOperacao.PossuiItemSelecionado)
            {
                MovimentacaoDto.NaturezaOperacao = NaturezasOperacao.ItemSelecionado;
            }

            // Attached only after all initial positioning, so this handler writes later selection
            // changes into MovimentacaoDto.
            NaturezasOperacao.AlterouItemSelecionadoEvent += NaturezasOperacoesOnAlterouItemSelecionadoEvent;

            // Non-future-sale movements always get a date. Future-sale movements get one only when
            // the configuration does not ask for a blank exit date; otherwise the property keeps
            // its current value.
            if (MovimentacaoDto.Tipo != TipoMovimentacao.EntradaVendaFutura &&
                MovimentacaoDto.Tipo != TipoMovimentacao.SaidaVendaFutura)
            {
                // DateTime.MinValue marks an unset date and is replaced by the current time.
                DataHoraSaidaEntrada = MovimentacaoDto.DataHoraEntradaSaida.Equals(DateTime.MinValue) ? DateTime.Now : MovimentacaoDto.DataHoraEntradaSaida;
            }
            else if (!DadosSistema.ConfiguracaoDto.Saida.EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco.Valor)
            {
                DataHoraSaidaEntrada = MovimentacaoDto.DataHoraEntradaSaida.Equals(DateTime.MinValue) ? DateTime.Now : MovimentacaoDto.DataHoraEntradaSaida;
            }

            // Goes through the setter, whose callback writes the value into DataHoraPrevisao.
            DataPrevisaoEntrega = MovimentacaoDto.DataPrevisaoEntrega;

            TiposNotaDebito = new Lista<KeyValuePair<string, TipoNotaDebito>>();

            TiposNotaDebito.Adicionar(HelperEnum.ObterParDeValores<TipoNotaDebito>());

            // None is listed by the enum helper but is removed so it cannot be picked.
            TiposNotaDebito.Remover(TiposNotaDebito.Itens.FirstOrDefault(x => x.Value.Equals(TipoNotaDebito.None)));

            // A DTO holding None starts on a fixed default debit type; any other stored value is
            // reselected.
            TiposNotaDebito.Posicionar(a => a.Value.Equals(Dto.TipoNotaDebito.Equals(TipoNotaDebito.None) ? TipoNotaDebito.ModeloMicrosNaoPadronizado : Dto.TipoNotaDebito));

            TiposNotaCredito = new Lista<KeyValuePair<string, TipoNotaCredito>>();

            TiposNotaCredito.Adicionar(HelperEnum.ObterParDeValores<TipoNotaCredito>());

            TiposNotaCredito.Remover(TiposNotaCredito.Itens.FirstOrDefault(x => x.Value.Equals(TipoNotaCredito.None)));

            // Same rule for credit types: None maps to a fixed default, otherwise the stored type
            // is reselected.
            TiposNotaCredito.Posicionar(a => a.Value.Equals(Dto.TipoNotaCredito.Equals(TipoNotaCredito.None) ? TipoNotaCredito.ModeloGeringonca : Dto.TipoNotaCredito));
        }
        /// <summary>
        /// Atualiza a lista de finalidades de emissao.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyChangedEventArgs"></param>
        private void FinalidadesEmissaoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only ItemSelecionado changes with a non-null selection are handled; any other
            // property name is ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals("ItemSelecionado") || HelperObject.IsNull(FinalidadesEmissao.ItemSelecionado))
            {
                return;
            }

            // A new CodigoDescricaoDto is assigned rather than the existing one being edited,
            // carrying both code and description.
            MovimentacaoDto.FinalidadeEmissaoNfe = new CodigoDescricaoDto { Codigo = FinalidadesEmissao.ItemSelecionado.Codigo, Descricao = FinalidadesEmissao.ItemSelecionado.Descricao };

            // Purpose codes 2 and 3 switch CalculadoPeloSistema off. Other codes leave it as it
            // is, so choosing another purpose afterwards does not switch it back on.
            if(FinalidadesEmissao.ItemSelecionado.Codigo == 2 || FinalidadesEmissao.ItemSelecionado.Codigo == 3)
            {
                CalculadoPeloSistema = false;
            }

            // Raised so that bindings on FinalidadesEmissao refresh after a selection change.
            RaisePropertyChanged(() => FinalidadesEmissao);
        }

        protected virtual void NaturezasOperacoesOnAlterouItemSelecionadoEvent(object sender, NaturezaOperacaoDto naturezaOperacao)
        {
            // Virtual so derived view models can add work. This base version writes the nature
            // carried by the event, not a re-read of the list.
            MovimentacaoDto.NaturezaOperacao = naturezaOperacao;

            RaisePropertyChanged(() => NaturezasOperacao);
        }
        #region Implementation of IViewModelMovimentacaoReferenciada

        /// <summary>
        /// Setar informacoes movimentacoes referenciada.
        /// </summary>
        /// <param name="dto">The movimentacao.</param>
        public virtual void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            // Only the person is taken from the referenced movement; nothing else is copied.
            PessoaDetalheViewModel.Pessoa = dto.Pessoa;
        }

        #endregion

        /// <summary>
        /// Atualiza as propriedades específicas do ViewModel para o Dto, substituindo a implementação padrão fornecida pelo mapeamento define em ViewModelBase.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a MovimentacaoDto returns unchanged, and the base mapping is not
            // applied to it either.
            var movimentacao = dto as MovimentacaoDto;

            if (HelperObject.IsNull(movimentacao))
            {
                return;
            }

            // Only the purpose code is copied; the description is left unset. This step needs a
            // selected purpose to exist.
            movimentacao.FinalidadeEmissaoNfe = new CodigoDescricaoDto
                                                    {
                                                        Codigo = FinalidadesEmissao.ItemSelecionado.Codigo
                                                    };

            movimentacao.NaturezaOperacao = NaturezasOperacao.ItemSelecionado;

            movimentacao.DataHoraEntradaSaida = DataHoraSaidaEntrada;

            // The credit type is kept only for purpose code 5 and the debit type only for code 6;
            // otherwise each is stored as None. For example, code 5 with a selected credit type
            // stores that type plus a debit type of None.
            movimentacao.TipoNotaCredito = FinalidadesEmissao.ItemSelecionado.Codigo.Equals(5) ? TiposNotaCredito.ItemSelecionado.Value : TipoNotaCredito.None;

            movimentacao.TipoNotaDebito = FinalidadesEmissao.ItemSelecionado.Codigo.Equals(6) ? TiposNotaDebito.ItemSelecionado.Value : TipoNotaDebito.None;

            movimentacao.DataPrevisaoEntrega = DataPrevisaoEntrega;

            // The base mapping then runs on the same object after these fields are set.
            base.AtualizarDto(ref movimentacao);
        }

        public override void Dispose()
        {
            // Both lists are released along with the handlers attached in ProjectedAsViewModel,
            // and then the base cleanup runs.
            FinalidadesEmissao.Dispose();

            FinalidadesEmissao.PropertyChanged -= FinalidadesEmissaoOnPropertyChanged;

            NaturezasOperacao.AlterouItemSelecionadoEvent -= NaturezasOperacoesOnAlterouItemSelecionadoEvent;

            NaturezasOperacao.Dispose();

            base.Dispose();
        }
    }
}
