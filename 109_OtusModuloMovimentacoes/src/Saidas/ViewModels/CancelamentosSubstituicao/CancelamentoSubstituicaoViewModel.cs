/*
 * Holds the fields of a cancellation-by-substitution request. ProjectedAsViewModel fills the
 * summary of the document being cancelled from Dto.MovimentacaoCancelar. The user then picks a
 * substitute document through MovimentacaoCommandParameter and types a justification, and both are
 * marked Required. AtualizarDto writes only those two inputs back into the request.
 * CriarFormulario wraps the Dto in CancelamentoSubstituicaoFormulario, which is how the screen's
 * view model obtains its form.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Caixas.Parametros;
using MelriRa.Application.Main.Dto.Cadastros.TiposPessoaCadastro;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.Situacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Parametros.TiposOperacoesPlanosContas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Enum;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Logs.ZenrizoLog.Log;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ContratosNegocios.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Transfer;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Util.DynamicInstance;
using Prism.Regions;

#endregion

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.CancelamentosSubstituicao
{
    public class CancelamentoSubstituicaoViewModel
        : ViewModelDtoBase<CancelamentoPorSubstituicaoDto>, IViewModelPrincipal
    {
        public CancelamentoSubstituicaoViewModel()
        {
        }

        public CancelamentoSubstituicaoViewModel(CancelamentoPorSubstituicaoDto dto)
            : base(dto)
        {
        }

        #region Propriedades

        #region Coluna 1

        /// <summary>
        /// Column 1 values are copied from Dto.MovimentacaoCancelar by ProjectedAsViewModel and are
        /// never written back by AtualizarDto.
        /// </summary>
        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Serie
        {
            get { return GetProperty(() => Serie); }
            set { SetProperty(() => Serie, value); }
        }

        public DateTime Emissao
        {
            get { return GetProperty(() => Emissao); }
            set { SetProperty(() => Emissao, value); }
        }

        public decimal ValorTotal
        {
            get { return GetProperty(() => ValorTotal); }
            set { SetProperty(() => ValorTotal, value); }
        }

        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public string Destinatario
        {
            get { return GetProperty(() => Destinatario); }
            set { SetProperty(() => Destinatario, value); }
        }

        #endregion

        #region Coluna 2

        /// <summary>
        /// A new parameter is built on every read. It names the list view
        /// "MovimentacaoSaidaListaView" for picking a document, a callback for the chosen item, and
        /// a validator that rejects unsuitable picks with the message below.
        /// </summary>
        public ISelecaoCommandParameter MovimentacaoCommandParameter
        {
            get
            {
                return
                    new SelecaoValidacaoCommandParameter<MovimentacaoBaseDto>("MovimentacaoSaidaListaView",
                        dto =>
                        {
                            MovimentacaoSubstituta = dto;
                            // MovimentacaoSubstitutaChaveAcesso is computed and has no setter, so
                            // its change has to be raised by hand for the bound key and its
                            // Required rule to refresh.
                            RaisePropertyChanged(() => MovimentacaoSubstitutaChaveAcesso);
                            // Flipping instead of assigning true makes the value change on every
                            // pick, which a binding that reacts to changes can use to move focus
                            // to the justification.
                            FocoJustificativa = !FocoJustificativa;
                        },
                        new ValidateParameter<MovimentacaoBaseDto>(x =>
                        {
                            // A pick passes only when all of these hold: situation code Concluida,
                            // type NotaFiscalConsumidorEletronica, and a history entry with
                            // situation code 14. A completed NFC-e whose history lacks code 14 is
                            // rejected.
                            if (x.Situacao.Codigo == (int) SituacaoMovimentacaoCadastro.Concluida
                                && x.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
                            {
                                if (x.Historicos.Any(i => i.SituacaoMovimentacao.Codigo.Equals(14)))
                                {
                                    // Even a qualifying document is refused when its Id equals the
                                    // one being cancelled, so a document cannot substitute itself.
                                    return x.Id !=
                                           Dto.MovimentacaoCancelar.Id;
                                }
                            }
                            return false;
                        }, "Selecione uma NFC-e com situação 'Concluída' emitida em 'Contingência'."));
            }
        }

        public MovimentacaoBaseDto MovimentacaoSubstituta
        {
            get { return GetProperty(() => MovimentacaoSubstituta); }
            set { SetProperty(() => MovimentacaoSubstituta, value); }
        }

        /// <summary>
        /// Returns string.Empty while nothing is picked, so the Required rule with
        /// AllowEmptyStrings false fails until a substitute is chosen.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'NFC-e substituta' é obrigatório.")]
        public string MovimentacaoSubstitutaChaveAcesso
        {
            get
            {
                if (!MovimentacaoSubstituta.IsNull())
                {
                    return MovimentacaoSubstituta.ChaveAcesso;
                }
                return string.Empty;
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Justificativa' é obrigatório.")]
        public string Justificativa
        {
            get { return GetProperty(() => Justificativa); }
            set { SetProperty(() => Justificativa, value); }
        }

        public bool FocoJustificativa
        {
            get { return GetProperty(() => FocoJustificativa); }
            set { SetProperty(() => FocoJustificativa, value); }
        }

        #endregion

        #endregion

        public override void ProjectedAsViewModel()
        {
            Numero = Dto.MovimentacaoCancelar.Numero;
            Serie = Dto.MovimentacaoCancelar.Serie;
            Emissao = Dto.MovimentacaoCancelar.DataHoraEmissao;
            ValorTotal = Dto.MovimentacaoCancelar.Total;
            ChaveAcesso = Dto.MovimentacaoCancelar.ChaveAcesso;
            // MovimentacaoCancelar.Pessoa must be non-null, because Nome is read from it directly.
            Destinatario = Dto.MovimentacaoCancelar.Pessoa.Nome;
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            var cancelar = dto as CancelamentoPorSubstituicaoDto;
            // A request of any other type is left untouched.
            if (cancelar.IsNull())
            {
                return;
            }
            cancelar.Justificativa = Justificativa;
            // Precondition: a substitute has been picked. If MovimentacaoSubstituta is null, this
            // dereference throws NullReferenceException.
            cancelar.ChaveAcessoSubstituta = MovimentacaoSubstituta.ChaveAcesso;
        }

        /// <summary>
        /// Each call creates a new form over this Dto; the screen calls it only while its
        /// Formulario is still null.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new CancelamentoSubstituicaoFormulario(Dto);
        }

        /// <summary>
        /// Fixed captions: plural for the list, singular for the detail screen.
        /// </summary>
        public string ToTituloLista()
        {
            return "Cancelamentos por substituição";
        }

        public string ToTituloFicha()
        {
            return "Cancelamento por substituição";
        }
    }
}
