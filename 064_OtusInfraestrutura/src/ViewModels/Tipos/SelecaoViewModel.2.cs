/*
 * Selection-field view models, one per kind of record, all built the same way. The constructor
 * creates a SelecaoCommandParameter for the field's View, and its callback copies the chosen
 * record's key into Referencia and its display text into DescricaoReferencia. Each Dto property
 * packs Titulo, Referencia and DescricaoReferencia into a new SelecaoDto on every read. Two
 * variants first run a callback supplied by the caller inside a try block, and if anything throws
 * they show the message in a dialog. The validation variant swaps in a parameter that carries a
 * ValidateParameter and extra flags.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class SelecaoMunicipioViewModel : SelecaoViewModelBase
    {
        public SelecaoMunicipioViewModel(SelecaoDto dto, string view) : base(dto, view)
        {
            // This runs after the base constructor, so View has already been passed on when the
            // parameter reads it.
            SelecaoCommandParameter = SelecaoCommand();
        }

        #region Commands

        public SelecaoCommandParameter<MunicipioDto> SelecaoCommand()
        {
            return new SelecaoCommandParameter<MunicipioDto>(View, p =>
            {
                // A municipality is referenced by its IBGE code as text, not by its Id.
                Referencia = p.CodigoIbge.ToString();
                DescricaoReferencia = p.ToText;
            });
        }

        #endregion

        /// <summary>
        /// A new object is built on every read, so changes to the returned SelecaoDto do not reach
        /// this view model.
        /// </summary>
        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };
    }

    public class SelecaoCallBackViewModel<T> : SelecaoViewModelBase where T : EntityDto
    {
        /// <summary>
        /// Optional; when it is null, a selection only updates the field.
        /// </summary>
        private readonly Action<T> _callbackRetorno;

        public SelecaoCallBackViewModel(SelecaoDto dto, string view, Action<T> callbackRetorno = null, bool podeRemover = true) : base(dto, view, podeRemover)
        {
            _callbackRetorno = callbackRetorno;
            SelecaoCommandParameter = SelecaoCommand();
        }

        #region Commands

        public SelecaoCommandParameter<T> SelecaoCommand()
        {
            return new SelecaoCommandParameter<T>(View, p =>
            {
                try
                {
                    // The callback runs before the field is updated. If it throws, the catch shows
                    // the message, and Referencia and DescricaoReferencia keep their previous
                    // values.
                    _callbackRetorno?.Invoke(p);

                    Referencia = p.Id;
                    DescricaoReferencia = p.ToText;
                }
                catch (Exception ex)
                {
                    // The message is shown and nothing is rethrown, so the selection callback
                    // itself completes normally.
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            });
        }

        #endregion

        /// <summary>
        /// Same shape as the other Dto properties: a new object on each read, holding the current
        /// Titulo, Referencia and DescricaoReferencia.
        /// </summary>
        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };
    }

    public class SelecaoValidacaoViewModel<T> : SelecaoViewModel<T> where T : EntityDto
    {
        /// <summary>
        /// The base constructor runs first, so any command parameter it set up is replaced here by
        /// the validating one.
        /// </summary>
        public SelecaoValidacaoViewModel(SelecaoDto dto, string view, ValidateParameter<T> validateParameter, bool podeRemover = true) : base(dto, view, podeRemover)
        {
            SelecaoCommandParameter = SelecaoCommand(validateParameter);
        }

        #region Commands

        /// <summary>
        /// Returns the interface type because the concrete parameter is a
        /// SelecaoValidacaoCommandParameter, which also takes validateParameter.
        /// </summary>
        public ISelecaoCommandParameter SelecaoCommand(ValidateParameter<T> validateParameter)
        {
            var commandParameter = new SelecaoValidacaoCommandParameter<T>(View, p =>
            {
                Referencia = p.Id;
                DescricaoReferencia = p.ToText;
            }, validateParameter);

            // Every parameter this method builds has both "NaoValidarAtivo" and "Relatorio" set to
            // true.
            commandParameter.Parametros.Add("NaoValidarAtivo", true);
            commandParameter.Parametros.Add("Relatorio", true);

            return commandParameter;
        }

        #endregion
    }

    public class SelecaoPlanoContaViewModel : SelecaoViewModelBase
    {
        public SelecaoPlanoContaViewModel(SelecaoDto dto, string view) : base(dto, view)
        {
            SelecaoCommandParameter = SelecaoCommand();
        }

        #region Commands

        public SelecaoCommandParameter<PlanoContaDto> SelecaoCommand()
        {
            return new SelecaoCommandParameter<PlanoContaDto>(View, p =>
            {
                // Plan accounts are referenced by CodigoUnico rather than by Id.
                Referencia = p.CodigoUnico;
                DescricaoReferencia = p.ToText;
            })
            {Parametros = { {"Relatorio", true} }};
        }

        #endregion

        #region Dto

        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };

        #endregion
    }

    public class SelecaoCentroCustoViewModel : SelecaoViewModelBase
    {
        public SelecaoCentroCustoViewModel(SelecaoDto dto, string view) : base(dto, view)
        {
            SelecaoCommandParameter = SelecaoCommand();
        }

        #region Commands

        public SelecaoCommandParameter<CentroCustoDto> SelecaoCommand()
        {
            return new SelecaoCommandParameter<CentroCustoDto>(View, p =>
            {
                // Cost centres are also referenced by CodigoUnico.
                Referencia = p.CodigoUnico;
                DescricaoReferencia = p.ToText;
            })
            {Parametros = { {"Relatorio", true} }};
        }

        #endregion

        #region Dto

        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };
        #endregion
    }

    public class SelecaoNCMViewModel : SelecaoViewModelBase
    {
        #region Construtores

        public SelecaoNCMViewModel(SelecaoDto dto, string view) : base(dto, view)
        {
            SelecaoCommandParameter = SelecaoCommand();
        }

        #endregion

        #region Commands

        public SelecaoCommandParameter<NCMNBSDto> SelecaoCommand()
        {
            return new SelecaoCommandParameter<NCMNBSDto>(View, ncm =>
            {
                // NCM entries store their Codigo as the reference and their own Descricao, not
                // ToText, as the display text.
                Referencia = ncm.Codigo;
                DescricaoReferencia = ncm.Descricao;
            });
        }

        #endregion

        #region Dto

        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };

        #endregion
    }

    public class SelecaoGeneroItemViewModel : SelecaoViewModelBase
    {
        #region Construtores

        public SelecaoGeneroItemViewModel(SelecaoDto dto, string view) : base(dto, view)
        {
            SelecaoCommandParameter = SelecaoCommand();
        }

        #endregion

        #region Commands

        public SelecaoCommandParameter<GeneroItemDto> SelecaoCommand()
        {
            return new SelecaoCommandParameter<GeneroItemDto>(View, genero =>
            {
                // The numeric Codigo is converted to text for Referencia.
                Referencia = genero.Codigo.ToString();
                DescricaoReferencia = genero.Descricao;
            });
        }

        #endregion

        #region Dto

        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };

        #endregion
    }

    public class SelecaoPromocaoScanntechViewModel : SelecaoViewModelBase
    {
        #region Construtores

        public SelecaoPromocaoScanntechViewModel(SelecaoDto dto, string view) : base(dto, view)
        {
            SelecaoCommandParameter = SelecaoCommand();
        }

        #endregion

        #region Commands

        public SelecaoCommandParameter<PromocaoScanntechDto> SelecaoCommand()
        {
            return new SelecaoCommandParameter<PromocaoScanntechDto>(View, promocaoScanntech =>
            {
                // The promotion is referenced by IdPromocao, converted to text.
                Referencia = promocaoScanntech.IdPromocao.ToString();
                DescricaoReferencia = promocaoScanntech.Descricao;
            });
        }

        #endregion

        #region Dto

        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };

        #endregion
    }

    public class SelecaoProdutoServicoEmpresaViewModel : SelecaoViewModelBase
    {
        #region Variaveis

        /// <summary>
        /// Optional hook that runs with the chosen record before the field is updated.
        /// </summary>
        private readonly Action<ProdutoServicoEmpresaDto> _callbackRetorno;

        #endregion
        #region Construtores
        public SelecaoProdutoServicoEmpresaViewModel(SelecaoDto dto, string view, Action<ProdutoServicoEmpresaDto> callbackRetorno = null)
            : base(dto, view)
        {
            _callbackRetorno = callbackRetorno;
            SelecaoCommandParameter = SelecaoCommand();
        }

        #endregion
        #region Commands

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> SelecaoCommand()
        {
            var commandParameter = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>(View, produtoServicoEmpresa =>
            {
                try
                {
                    // If the hook throws, its message is shown and none of the assignments below
                    // happen. If the hook succeeds but a later line throws, for example on
                    // ProdutoServico, any values assigned before that line are kept.
                    _callbackRetorno?.Invoke(produtoServicoEmpresa);

                    Referencia = produtoServicoEmpresa.Id;
                    ProdutoServicoReferencia = produtoServicoEmpresa.ProdutoServico.Id;
                    DescricaoReferencia = produtoServicoEmpresa.ToText;
                    // IsProduto is true when the Is check finds that ServicoEmpresa is a
                    // ServicoEmpresaDtoNull.
                    IsProduto = produtoServicoEmpresa.ServicoEmpresa.Is<ServicoEmpresaDtoNull>();
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            });
            commandParameter.Parametros.Add("Relatorio", true);

            // Titulo is read when the parameter is built in the constructor. A blank title adds no
            // "Titulo" entry, and a later change to the title is not passed on.
            if (!string.IsNullOrWhiteSpace(Titulo))
            {
                commandParameter.Parametros.Add("Titulo", Titulo);
            }

            return commandParameter;
        }
        #endregion

        public SelecaoDto Dto => new SelecaoDto
        {
            Titulo = Titulo,
            Referencia = Referencia,
            DescricaoReferencia = DescricaoReferencia.ToStringEmptyWhenNull()
        };

        /// <summary>
        /// These two are plain auto-properties, so they raise no change notification when a
        /// selection sets them.
        /// </summary>
        public string ProdutoServicoReferencia { get; set; }
        public bool IsProduto { get; set; }

        protected override void Remover()
        {
            // This is emptied before base.Remover runs; IsProduto keeps its last value.
            ProdutoServicoReferencia = string.Empty;
            base.Remover();
        }
    }
}
