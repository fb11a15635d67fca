/*
 * View model for creating and editing one account movement, bound to a WPF form through DevExpress
 * property notification. ProjectedAsViewModel copies the wrapped MovimentoContaDto into bindable
 * properties and lookup lists, and AtualizarDto writes the edited values back into a DTO, then
 * notifies an optional save callback. Each SelecaoCommandParameter property names a list view and
 * supplies the action that applies the picked item. Setting PlanoConta, CentroCusto or
 * PropriedadeRural recomputes a "code description" string, and the required plan and cost-center
 * strings are what validation checks. Valido adds the rural property rule on top of the base
 * validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentoContaViewModel : ViewModelAtivoBase<MovimentoContaDto>, IViewModelPrincipal
    {
        /// <summary>
        /// When not null or empty, this id replaces Dto.Conta.Id in ProjectedAsViewModel to choose
        /// which account is preselected.
        /// </summary>
        private readonly string _idContaSelecionada;
        /// <summary>
        /// Optional callback that AtualizarDto invokes with true after the base update has run.
        /// </summary>
        private readonly Action<bool> _onSalvar;
        /// <summary>
        /// Leaves every field and command unset.
        /// </summary>
        public MovimentoContaViewModel()
        {
        }

        /// <summary>
        /// Wires the command that clears the rural property.
        /// </summary>
        public MovimentoContaViewModel(MovimentoContaDto dto) : base(dto)
        {
            RemoverPropriedadeRuralCommand = new DelegateCommand(RemoverPropriedadeRural);
        }

        /// <summary>
        /// Assigns the null-object DTO rather than null, so the setter's callback resets
        /// CodigoDescricaoPropriedadeRural to null and MostrarNoLivroCaixaDigitalProdutorRural
        /// logic still sees a typed object.
        /// </summary>
        private void RemoverPropriedadeRural()
        {
            PropriedadeRural = new PropriedadeRuralDtoNull();
        }

        /// <summary>
        /// Used when the movement is opened from a specific account; the stored id and callback are
        /// read later in ProjectedAsViewModel and AtualizarDto.
        /// </summary>
        public MovimentoContaViewModel(MovimentoContaDto dto, string idContaSelecionada, Action<bool> onSalvar) : base(dto)
        {
            _idContaSelecionada = idContaSelecionada;
            _onSalvar = onSalvar;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Conta' é obrigatório.")]
        public ContaDto Conta
        {
            get { return GetProperty(() => Conta); }
            set { SetProperty(() => Conta, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número do documento' é obrigatório.")]
        public string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public CreditoDebitoComboBoxViewModel CreditoDebitoComboBox { get; set; }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Valor' deve ser maior que zero.")]
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Data hora competência' é obrigatório.")]
        public DateTime DataHoraCompetencia
        {
            get { return GetProperty(() => DataHoraCompetencia); }
            set { SetProperty(() => DataHoraCompetencia, value); }
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        /// <summary>
        /// A new parameter object is built on every read. The chosen account is added to Contas
        /// only if no item already has its Id, then the list is positioned on that Id and Conta
        /// takes the selected item, so Conta always refers to the instance held in the list.
        /// </summary>
        public SelecaoCommandParameter<ContaDto> ContaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<ContaDto>("ContaListaView",
                                                             conta =>
                                                                 {
                                                                     // The null check guards only the add; the following
                                                                     // lines still dereference Contas.
                                                                     if (!HelperObject.IsNull(Contas) && Contas.Itens.All(x => x.Id != conta.Id)) 
                                                                         Contas.Adicionar(conta);
                                                                     
                                                                     Contas.Posicionar(x => x.Id == conta.Id);

                                                                     Conta = Contas.ItemSelecionado;
                                                                 },
                                                             true);
            }
        }

        /// <summary>
        /// Applies the chosen plan through the PlanoConta setter, so the derived display string is
        /// refreshed as well.
        /// </summary>
        public virtual SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView",
                                                                  planoConta =>
                                                                      {
                                                                          PlanoConta = planoConta;
                                                                      },
                                                                  true);
            }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            // The callback runs after the value changes and sets CodigoDescricaoPlanoConta to null
            // for PlanoContaDtoNull, otherwise to code and description joined by a space, for
            // example code "3.1" with description "Vendas" gives "3.1 Vendas".
            set
            {
                SetProperty(() => PlanoConta, value, () => CodigoDescricaoPlanoConta = HelperObject.Is<PlanoContaDtoNull>(PlanoConta) ? null :
                                                                                       string.Format("{0} {1}",
                                                                                                     PlanoConta.CodigoUnico,
                                                                                                     PlanoConta.Descricao));
            }
        }

        /// <summary>
        /// Validation of the plan happens on this derived string, so a null-object plan makes the
        /// form invalid through this Required rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório.")]
        public string CodigoDescricaoPlanoConta
        {
            get { return GetProperty(() => CodigoDescricaoPlanoConta); }
            set { SetProperty(() => CodigoDescricaoPlanoConta, value); }
        }

        public virtual SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView",
                                                                   centroCusto =>
                                                                       {
                                                                           CentroCusto = centroCusto;
                                                                       },
                                                                   true);
            }
        }

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            // Same derivation as PlanoConta: null for CentroCustoDtoNull, otherwise "CodigoUnico
            // Descricao".
            set
            {
                SetProperty(() => CentroCusto, value, () => CodigoDescricaoCentroCusto = HelperObject.Is<CentroCustoDtoNull>(CentroCusto) ? null :
                                                                                         string.Format("{0} {1}",
                                                                                                       CentroCusto.CodigoUnico,
                                                                                                       CentroCusto.Descricao));
            }
        }

        /// <summary>
        /// A null-object cost center leaves this string null and fails this Required rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório.")]
        public string CodigoDescricaoCentroCusto
        {
            get { return GetProperty(() => CodigoDescricaoCentroCusto); }
            set { SetProperty(() => CodigoDescricaoCentroCusto, value); }
        }

        public OrigemViewModel Origem
        {
            get { return GetProperty(() => Origem); }
            set { SetProperty(() => Origem, value); }
        }

        /// <summary>
        /// Set from Dto.IsTransient(), so only movements that have not been persisted yet can be
        /// edited freely.
        /// </summary>
        public bool PodeAlterarLancamento
        {
            get { return GetProperty(() => PodeAlterarLancamento); }
            set { SetProperty(() => PodeAlterarLancamento, value); }
        }

        /// <summary>
        /// Controls whether the rural property is written back in AtualizarDto and whether Valido
        /// demands a real property.
        /// </summary>
        public bool MostrarNoLivroCaixaDigitalProdutorRural
        {
            get { return GetProperty(() => MostrarNoLivroCaixaDigitalProdutorRural); }
            set { SetProperty(() => MostrarNoLivroCaixaDigitalProdutorRural, value); }
        }

        /// <summary>
        /// Computed on each read from the logged company; it has no setter and raises no change
        /// notification.
        /// </summary>
        public Visibility MostrarOpcaoNoLivroCaixaDigitalProdutorRural
        {
            get { return DadosSistema.EmpresaLogada.IsProdutorRural ? Visibility.Visible : Visibility.Collapsed; }
        }

        public virtual SelecaoCommandParameter<PropriedadeRuralDto> PropriedadeRuralCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PropriedadeRuralDto>("PropriedadeRuralListaView",
                                                                        propriedadeRural =>
                                                                            {
                                                                                PropriedadeRural = propriedadeRural;
                                                                            },
                                                                        true);
            }
        }

        /// <summary>
        /// Derived string uses Codigo and Nome, for example Codigo "12" and Nome "Sítio" give "12
        /// Sítio"; the null-object DTO gives null.
        /// </summary>
        public PropriedadeRuralDto PropriedadeRural
        {
            get { return GetProperty(() => PropriedadeRural); }
            set
            {
                SetProperty(() => PropriedadeRural,
                            value,
                            () => CodigoDescricaoPropriedadeRural = HelperObject.Is<PropriedadeRuralDtoNull>(PropriedadeRural)
                                                                        ? null
                                                                        : string.Format("{0} {1}", PropriedadeRural.Codigo, PropriedadeRural.Nome));
            }
        }

        /// <summary>
        /// Not marked Required; the rural property requirement is enforced in Valido instead.
        /// </summary>
        public string CodigoDescricaoPropriedadeRural
        {
            get { return GetProperty(() => CodigoDescricaoPropriedadeRural); }
            set { SetProperty(() => CodigoDescricaoPropriedadeRural, value); }
        }

        public Lista<KeyValuePair<string, TipoDocumento>> TiposDocumento
        {
            get { return GetProperty(() => TiposDocumento); }
            set { SetProperty(() => TiposDocumento, value); }
        }

        public Lista<KeyValuePair<string, TipoLancamento>> TiposLancamento
        {
            get { return GetProperty(() => TiposLancamento); }
            set { SetProperty(() => TiposLancamento, value); }
        }

        /// <summary>
        /// Applies a predefined entry: existing text keeps its content with trailing spaces trimmed
        /// and one space appended, then the predefinition's description is added. For example
        /// "Pagamento  " becomes "Pagamento " followed by that description. Plan and cost center
        /// are overwritten only when the predefinition carries real (non null-object) values, and
        /// the credit/debit combo is positioned on the matching code.
        /// </summary>
        public SelecaoCommandParameter<PredefinicaoLancamentoFinanceiroDto> PredefinicaoLancamentoFinanceiroCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PredefinicaoLancamentoFinanceiroDto>("PredefinicaoLancamentoFinanceiroListaView",
                                                                                        predefinicaoLancamentoFinanceiroDto =>
                                                                                            {
                                                                                                if (!string.IsNullOrEmpty(Descricao))
                                                                                                    Descricao = Descricao.TrimEnd() + " ";

                                                                                                Descricao += string.Join(" ", predefinicaoLancamentoFinanceiroDto.Descricao);

                                                                                                if (HelperObject.IsNot<PlanoContaDtoNull>(predefinicaoLancamentoFinanceiroDto.PlanoConta))
                                                                                                    PlanoConta = predefinicaoLancamentoFinanceiroDto.PlanoConta;

                                                                                                if (HelperObject.IsNot<CentroCustoDtoNull>(predefinicaoLancamentoFinanceiroDto.CentroCusto))
                                                                                                    CentroCusto = predefinicaoLancamentoFinanceiroDto.CentroCusto;

                                                                                                CreditoDebitoComboBox.Posicionar(x => x.Codigo.Equals(predefinicaoLancamentoFinanceiroDto.CreditoDebito));
                                                                                            },
                                                                                        true);
            }
        }

        /// <summary>
        /// Order matters here: Contas must be filled and positioned before Conta reads
        /// Contas.ItemSelecionado, and PlanoConta, CentroCusto and PropriedadeRural are assigned
        /// through their setters so their display strings are rebuilt.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Contas = new Lista<ContaDto>();
            Contas.Adicionar(Dto.Contas);

            // An empty or null id falls back to the account stored in the DTO.
            if (string.IsNullOrEmpty(_idContaSelecionada))
                Contas.Posicionar(x => x.Id == Dto.Conta.Id);
            else
                Contas.Posicionar(x => x.Id == _idContaSelecionada);

            Ativo = Dto.Ativo;

            // If no list item matched, Conta becomes a ContaDtoNull instead of null.
            Conta = Contas.ItemSelecionado ?? new ContaDtoNull();
            Descricao = Dto.Descricao;
            Documento = Dto.Documento;
            CreditoDebitoComboBox = new CreditoDebitoComboBoxViewModel(Dto.CreditoDebitoItemSelecionado);
            Valor = Dto.Valor;
            // DateTime.MinValue marks an unset date, so the current time is used as the default
            // competence date.
            DataHoraCompetencia = Dto.DataHoraCompetencia == DateTime.MinValue ? DateTime.Now : Dto.DataHoraCompetencia;
            PlanoConta = Dto.PlanoConta;
            CentroCusto = Dto.CentroCusto;
            // A persisted movement gets an OrigemViewModel built from the DTO, while a new one has
            // no origin (null), which AtualizarDto later maps to OrigemDtoNull.
            Origem = Dto.IsTransient() ? null : new OrigemViewModel(Dto);
            PodeAlterarLancamento = Dto.IsTransient();
            PropriedadeRural = Dto.PropriedadeRural;
            // The exact-type check is false for PropriedadeRuralDtoNull and for any derived type,
            // so the checkbox starts on only for a plain PropriedadeRuralDto.
            MostrarNoLivroCaixaDigitalProdutorRural = HelperObject.IsExactlyObject<PropriedadeRuralDto>(PropriedadeRural);

            // Lists every TipoDocumento enum value as name/value pairs and selects the one stored
            // in the DTO; TiposLancamento below follows the same pattern.
            TiposDocumento = new Lista<KeyValuePair<string, TipoDocumento>>();
            TiposDocumento.Adicionar(HelperEnum.ObterParDeValores<TipoDocumento>());
            TiposDocumento.Posicionar(x => x.Value.Equals((Dto as MovimentoContaDto).TipoDocumento));

            TiposLancamento = new Lista<KeyValuePair<string, TipoLancamento>>();
            TiposLancamento.Adicionar(HelperEnum.ObterParDeValores<TipoLancamento>());
            TiposLancamento.Posicionar(x => x.Value.Equals((Dto as MovimentoContaDto).TipoLancamento));
        }

        /// <summary>
        /// Does nothing when the given DTO is not a MovimentoContaDto. Otherwise each edited field
        /// is copied, then the base update runs, and only after that is the save callback invoked.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentoContaDto = dto as MovimentoContaDto;
            if (HelperObject.IsNull(movimentoContaDto)) return;

            movimentoContaDto.Conta = Conta;
            movimentoContaDto.Descricao = Descricao;
            movimentoContaDto.Documento = Documento;
            // Stores the code of the combo's selected item, the same value that
            // ProjectedAsViewModel passed to the combo.
            movimentoContaDto.CreditoDebitoItemSelecionado = CreditoDebitoComboBox.ItemSelecionado.Codigo;
            movimentoContaDto.Valor = Valor;
            movimentoContaDto.DataHoraCompetencia = DataHoraCompetencia;
            movimentoContaDto.PlanoConta = PlanoConta;
            movimentoContaDto.CentroCusto = CentroCusto;
            // The origin is not editable: it keeps the wrapped Dto's origin, or OrigemDtoNull when
            // no OrigemViewModel exists.
            movimentoContaDto.Origem = HelperObject.IsNull(Origem) ? new OrigemDtoNull() : Dto.Origem;
            // When the checkbox is off, any chosen property is discarded and the null object is
            // saved.
            movimentoContaDto.PropriedadeRural = MostrarNoLivroCaixaDigitalProdutorRural
                                                     ? PropriedadeRural
                                                     : new PropriedadeRuralDtoNull();
            movimentoContaDto.TipoDocumento = TiposDocumento.ItemSelecionado.Value;
            movimentoContaDto.TipoLancamento = TiposLancamento.ItemSelecionado.Value;

            base.AtualizarDto(ref movimentoContaDto);
            
            if (HelperObject.IsNotNull(_onSalvar))
                _onSalvar.Invoke(true);
        }

        public IFormulario CriarFormulario()
        {
            return new MovimentoContaFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Movimentação da conta";
        }

        public string ToTituloFicha()
        {
            return "Movimento da conta";
        }

        /// <summary>
        /// With the checkbox on, a PropriedadeRuralDtoNull makes the form invalid. With it off, the
        /// property is ignored, and base.Valido must hold in both cases.
        /// </summary>
        public override bool Valido
        {
            get { return (!MostrarNoLivroCaixaDigitalProdutorRural || !HelperObject.IsExactlyObject<PropriedadeRuralDtoNull>(PropriedadeRural)) && base.Valido; }
        }

        public ICommand RemoverPropriedadeRuralCommand { get; set; } 
    }
}
